/*
 * The login reply; LoginViewModel keeps its AuthToken for every later request.
 */
using System;

namespace BRADADEX.App.Models
{
    public class LoginResponseModel
    {
        public bool IsLoggedIn { get; set; }
        public string AuthToken { get; set; }
        public DateTime? LastLoginDate { get; set; }
    }
}
