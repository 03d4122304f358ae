using BRADADEX.App.Models;
using BRADADEX.App.ViewModels.Authorisation;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Shared with the XAML bindings as the page's BindingContext; replacing it later leaves
        /// the Email and Password entries bound to the old instance.
        /// </summary>
        public LoginViewModel LoginViewModel { get; set; }

        public LoginPage()
        {
            // BindingContext is set before InitializeComponent, so the bindings resolve against
            // this view model as soon as the controls are created.
            BindingContext = LoginViewModel = new LoginViewModel(Navigation);

            // Pass prompt request up from view model
            LoginViewModel.DisplayPrompt += (title, message) =>
            {
                DisplayAlert(title, message, "OK");
            };

            InitializeComponent();
        }

        /// <summary>
        /// Wired to the Login button in XAML. A failed login changes nothing here; the user stays
        /// on this page.
        /// </summary>
        private void Login(object sender, EventArgs e)
        {
            // Login using view model
            var loginResponse = LoginViewModel.Login();

            // If login is successful
            if (loginResponse.IsLoggedIn)
            {
                // If not authenticated, go the authenication page
                if (string.IsNullOrEmpty(loginResponse.AuthToken))
                {
                    // Replacing MainPage drops the login page from the stack, so back cannot
                    // return to it.
                    Application.Current.MainPage = new NavigationPage(new AuthenticatePage());
                }
                else
                {
                    // If this is the first login, set the user details
                    if (!loginResponse.LastLoginDate.HasValue)
                    {
                        // A missing LastLoginDate marks a first sign-in, so the user sets up their
                        // details before reaching the dashboard.
                        Application.Current.MainPage = new NavigationPage(new UserDetailsPage(true));
                    }
                    else
                    {
                        // If authenticated, go straight to the dashboard
                        Application.Current.MainPage = new NavigationPage(new Dashboard());
                    }
                }
            }
        }

        private async void RegisterButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new RegisterPage());
        }

        private async void ResetPasswordButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SendResetPasswordPage());
        }
    }
}
