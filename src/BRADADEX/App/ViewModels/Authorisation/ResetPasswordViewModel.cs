/*
 * SendResetPassword posts only Email. ResetPassword posts only Code and NewPassword, so the email
 * from the first step is not sent again and the code is the only link to the account in the second
 * request. Each method returns the raw reply for the caller to check.
 */
using BRADADEX.App.Services;
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Http;

namespace BRADADEX.App.ViewModels.Authorisation
{
    /// <summary>
    /// Backs both steps of a reset: sending the code to the email, then setting the new password.
    /// </summary>
    public class ResetPasswordViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Action<string, string> DisplayPrompt;

        private string email;
        private string code;
        private string newPassword;
        /// <summary>
        /// Compared with NewPassword but never sent.
        /// </summary>
        private string confirmPassword;

        public string Email
        {
            get { return email; }
            set { email = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Email))); }
        }

        public string Code
        {
            get { return code; }
            set { code = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Code))); }
        }

        public string NewPassword
        {
            get { return newPassword; }
            set { newPassword = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NewPassword))); }
        }

        public string ConfirmPassword
        {
            get { return confirmPassword; }
            set { confirmPassword = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ConfirmPassword))); }
        }

        public HttpResponseMessage SendResetPassword()
        {
            // The reply is returned unchecked, for the caller to inspect.
            return ApiHelper.Post("api/sendresetpassword", new { Email });
        }

        /// <summary>
        /// Two passwords that differ are refused here, without calling the server.
        /// </summary>
        public HttpResponseMessage ResetPassword()
        {
            // An ordinal comparison in which two null entries count as equal, so an untouched form
            // reaches the server.
            if (NewPassword != ConfirmPassword)
            {
                // A local 400 reply with no body, read through ReasonPhrase just like a server
                // refusal.
                return new HttpResponseMessage(HttpStatusCode.BadRequest) { ReasonPhrase = "Passwords do not match" };
            }

            return ApiHelper.Post("api/resetpassword", new { Code, NewPassword });
        }
    }
}
