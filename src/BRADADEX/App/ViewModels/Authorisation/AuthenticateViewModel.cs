/*
 * Holds the code typed in and posts it as a JSON object with a single Code field. AuthenticateCode
 * reduces the reply to whether its status was a success, so the reason for a failure is not passed
 * on.
 */
using BRADADEX.App.Services;
using System;
using System.ComponentModel;

namespace BRADADEX.App.ViewModels.Authorisation
{
    public class AuthenticateViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Action<string, string> DisplayPrompt;

        private string code;

        public string Code
        {
            get { return code; }
            set { code = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Code))); }
        }

        /// <summary>
        /// Confirms the account that the emailed code was sent for.
        /// </summary>
        public bool AuthenticateCode()
        {
            return ApiHelper.Post("api/authenticate", new { Code }).IsSuccessStatusCode;
        }
    }
}
