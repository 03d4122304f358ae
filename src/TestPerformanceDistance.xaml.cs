/*
 * Page bound to a test-performance view model: a button starts the model's stopwatch once, and
 * from then on the hardware back button no longer leaves the page.
 */
using System;
using BRADADEX.App.ViewModels.TestPerformance;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace BRADADEX.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestPerformanceDistance : ContentPage
	{
		private bool hasTestStarted;
		public TestPerformanceViewModel Model { get; set; }
		public TestPerformanceDistance(TestPerformanceViewModel testPerformanceModel)
		{
			BindingContext = Model = testPerformanceModel;
			InitializeComponent();
		}
		void StopwatchButton_Clicked(object sender, EventArgs e) 
		{
			hasTestStarted = true;
			Model.StartStopwatch();
			// Hiding the button keeps the stopwatch from being started a second time.
			StopwatchButton.IsVisible = false;
		}
		protected override bool OnBackButtonPressed()
		{
		  if (hasTestStarted)
		  {
			// Returning true marks the back press as handled, so the page stays open.
			return true;
		  }
		  return base.OnBackButtonPressed();
		}
	}
}
