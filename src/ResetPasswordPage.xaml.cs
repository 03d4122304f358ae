/*
 * Lets the user finish a password reset: the page owns a fresh view model, shows the model's
 * prompts as alert dialogs, and on click either opens the login page or reports failure.
 */
using System;
using BRADADEX.App.ViewModels.Authorisation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ResetPasswordPage : ContentPage
	{
        public ResetPasswordViewModel Model { get; set; }

        public ResetPasswordPage()
		{
            BindingContext = Model = new ResetPasswordViewModel();

            Model.DisplayPrompt += (title, message) =>
            {
                DisplayAlert(title, message, "OK");
            };

			InitializeComponent ();
		}

        async void ResetPasswordButton_Clicked(System.Object sender, System.EventArgs e)
        {
            var response = Model.ResetPassword();

            if(response.IsSuccessStatusCode)
            {
                await Navigation.PushAsync(new LoginPage());;
            }else
            {
                // Failure goes through the same prompt delegate, so the reason phrase shows in an
                // alert.
                Model.DisplayPrompt("Error", response.ReasonPhrase);
            }
        }
    }
}
