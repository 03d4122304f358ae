/*
 * A page that checks an entered authentication code through its view model and shows the model's
 * prompts as alert dialogs. When the code is accepted it shows a success prompt and pushes the
 * login page; otherwise it shows an error prompt.
 */
using BRADADEX.App.ViewModels.Authorisation;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuthenticatePage : ContentPage
    {
        public AuthenticateViewModel Model { get; set; }
        public AuthenticatePage()
        {
            // One view model instance serves as both Model and BindingContext. It is set before
            // InitializeComponent, so the XAML bindings attach to it as they are created.
            BindingContext = Model = new AuthenticateViewModel();
            Model.DisplayPrompt += (title, message) =>
            {
                this.DisplayAlert(title, message, "OK");
            };

            InitializeComponent();
        }

        private async void AuthoriseButton_Clicked(object sender, EventArgs e)
        {
            if (Model.AuthenticateCode())
            {
                // Show confirmation prompt and route to login page
                Model.DisplayPrompt("Success", "Account Authenticated");
                // The success alert is not awaited, so the login page is pushed while the alert is
                // still showing.
                await Navigation.PushAsync(new LoginPage());
            } 
            else
            {
                Model.DisplayPrompt("Error", "Incorrect Code");
            }
        }
    }
}
