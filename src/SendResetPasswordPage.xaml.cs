/*
 * Starts a password reset: a click asks the view model to send a reset code, and a successful
 * response opens the reset page, otherwise an alert shows the response's reason phrase.
 */
using System;
using BRADADEX.App.ViewModels.Authorisation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SendResetPasswordPage : ContentPage
	{
        public ResetPasswordViewModel Model { get; set; }
        public SendResetPasswordPage()
		{
            BindingContext = Model = new ResetPasswordViewModel();

            Model.DisplayPrompt += (title,message) =>
            {
                DisplayAlert(title, message, "OK");
            };

			InitializeComponent ();
		}

        async void SendCodeButton_Clicked(System.Object sender, System.EventArgs e)
        {
            var response = Model.SendResetPassword();

            if (response.IsSuccessStatusCode)
            {
                // The next page builds its own view model; nothing in this page's model is handed
                // to it.
                await Navigation.PushAsync(new ResetPasswordPage());
            }else
            {
                Model.DisplayPrompt("Error", response.ReasonPhrase);
            }
        }
    }
}
