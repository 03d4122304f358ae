/*
 * Serves as a routing page that pushes another page onto its own navigation stack as soon as it is
 * built. The parameterless constructor binds a LoginViewModel and picks the dashboard or login
 * page from its authorisation check, and the other constructor pushes the results page for a
 * finished test.
 */
using BRADADEX.App.ViewModels.Authorisation;
using BRADADEX.App.ViewModels.Interfaces;
using BRADADEX.App.ViewModels.TestPerformance;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
	// Learn more about making custom code visible in the Xamarin.Forms previewer
	// by visiting https://aka.ms/xamarinforms-previewer
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainPage : ContentPage
	{
		public LoginViewModel Model { get; set; }

		public MainPage()
		{
			// Model must be assigned here, before IsAuthorised reads it.
			BindingContext = Model = new LoginViewModel(Navigation);

			InitializeComponent();

			IsAuthorised();
		}

		/// <summary>
		/// Model and BindingContext stay unset on this path.
		/// </summary>
		public MainPage(TestPerformanceFinishedViewModel testPerformanceFinished)
		{
			InitializeComponent();

			NavigateToPerformanceTestResultsPage(testPerformanceFinished);
		}	

		private async void IsAuthorised()
		{
			if (Model.IsAuthorised())
			{
				await Navigation.PushAsync(new Dashboard());
			}
			else
			{
				await this.Navigation.PushAsync(new LoginPage());
			}
		}

		private async void NavigateToPerformanceTestResultsPage(TestPerformanceFinishedViewModel testPerformanceFinished)
		{
			await this.Navigation.PushAsync(new TestPerformanceFinished(testPerformanceFinished));
		}
	}
}
