/*
 * Backs the registration form, holding the names, the email and both password entries.
 * RegisterUser answers a locally built 400 reply when the passwords differ, and otherwise posts
 * the first name, surname, email and password; MatchingPassword is never sent. Both paths return
 * an HttpResponseMessage, so the caller reads IsSuccessStatusCode and ReasonPhrase the same way.
 */
using BRADADEX.App.Services;
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Http;

namespace BRADADEX.App.ViewModels.Authorisation
{
    public class RegisterViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Action<string> DisplayRegistrationFailedPrompt;

        private string firstName;
        private string surname;
        private string email;
        private string password;
        private string matchingPassword;

        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FirstName))); }
        }

        public string Surname
        {
            get { return surname; }
            set { surname = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Surname))); }
        }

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

        public string MatchingPassword
        {
            get { return matchingPassword; }
            set { matchingPassword = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MatchingPassword))); }
        }

        /// <summary>
        /// Two passwords that differ are refused here, without calling the server.
        /// </summary>
        public HttpResponseMessage RegisterUser()
        {
            // The comparison is ordinal and case-sensitive. Two null entries count as a match, so
            // an untouched form reaches the server.
            if (Password != MatchingPassword)
            {
                // Built locally with status 400 and no content, so ReasonPhrase alone carries the
                // message.
                return new HttpResponseMessage(HttpStatusCode.BadRequest) { ReasonPhrase = "Passwords do not match" };
            }

            return ApiHelper.Post("api/register", new { FirstName, Surname, Email, Password });
        }
    }
}
