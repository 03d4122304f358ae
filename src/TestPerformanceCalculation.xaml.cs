/*
 * Tapping a button sets the GPS-tracking flag on one shared TestPerformanceViewModel, created with
 * this page's Navigation and used as its binding context, then pushes a TestPerformance page given
 * that same model.
 */
using System;
using BRADADEX.App.ViewModels.TestPerformance;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestPerformanceCalculation : ContentPage
	{
		public TestPerformanceViewModel Model { get; set; }

		public TestPerformanceCalculation ()
		{
			BindingContext = Model = new TestPerformanceViewModel (Navigation);
			InitializeComponent ();
		}

		async void GPSButton_Clicked(object sender, EventArgs e) {
			// Each push reuses Model, so the pushed page reads whichever flag value was set last.
			Model.IsGpsTracking = true;
			await Navigation.PushAsync (new TestPerformance (Model));
		}

		async void ManualButton_Clicked (object sender, EventArgs e) {
			Model.IsGpsTracking = false;
			await Navigation.PushAsync (new TestPerformance(Model));
		}
	}
}
