/*
 * Backs the login screen. Login posts Email and Password and, on success, stores the returned
 * token on ApiHelper, which adds it to every later request; after that, IsAuthorised answers true.
 * ForgotPasswordCommand pushes the reset-password page onto the navigation stack given to the
 * constructor.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using BRADADEX.App.Views;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace BRADADEX.App.ViewModels.Authorisation
{
    public class LoginViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Must be assigned before Login runs, because a refused login calls it directly.
        /// </summary>
        public Action<string, string> DisplayPrompt;

        private string email;
        private string password;

        public string Email
        {
            get { return email; }
            set { email = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Email))); }
        }

        public string Password
        {
            get { return password; }
            set { password = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Password))); }
        }

        public ICommand ForgotPasswordCommand { get; }

        public LoginViewModel(INavigation navigation)
        {
            ForgotPasswordCommand = new Command(async () => await navigation.PushAsync(new SendResetPasswordPage()));
        }

        /// <summary>
        /// True while a token from an earlier login is held.
        /// </summary>
        public bool IsAuthorised()
        {
            return !string.IsNullOrEmpty(ApiHelper.AuthToken);
        }

        /// <summary>
        /// Keeps the token of a successful login for every later request. A refusal shows its
        /// reason and answers IsLoggedIn false.
        /// </summary>
        public LoginResponseModel Login()
        {
            var response = ApiHelper.Post("api/login", new { Email, Password });

            if (!response.IsSuccessStatusCode)
            {
                DisplayPrompt("Error", response.ReasonPhrase);
                // Only IsLoggedIn is set on this reply, and any token held from an earlier login
                // is left as it was.
                return new LoginResponseModel { IsLoggedIn = false };
            }

            // If the body carries no AuthToken, ApiHelper.AuthToken becomes null and later
            // requests go out without a Bearer header.
            var loginResponse = JsonConvert.DeserializeObject<LoginResponseModel>(response.Content.ReadAsStringAsync().Result);
            ApiHelper.AuthToken = loginResponse.AuthToken;

            return loginResponse;
        }
    }
}
