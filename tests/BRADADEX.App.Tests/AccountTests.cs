/*
 * Exercises sign-up, confirmation, login and password reset through the pages as a user would,
 * against the running server, reading mailed codes from the text it prints. Each test clears the
 * held token before starting the app so that it opens on the login page. Each test also makes a
 * new address through NewEmail, so accounts never clash between tests.
 */
using System.Linq;
using BRADADEX.App.Services;
using Xunit;
using static BRADADEX.App.Tests.Driver;

namespace BRADADEX.App.Tests
{
    [Collection("App")]
    public class AccountTests
    {
        /// <summary>
        /// From the login page, the first click opens the register form and the last click submits
        /// the typed values.
        /// </summary>
        private static void Register(string email, string password, string matchingPassword)
        {
            Click("RegisterButton");
            Type("FirstName", "Aoife");
            Type("Surname", "Byrne");
            Type("Email", email);
            Type("Password", password);
            Type("MatchingPassword", matchingPassword);
            Click("RegisterButton");
        }

        private static void LogIn(string email, string password)
        {
            Type("Email", email);
            Type("Password", password);
            Click("LoginButton");
        }

        [Fact]
        public void RegisterConfirmAndFirstLogin()
        {
            // With no token the app starts on the login page, as the next line checks.
            ApiHelper.AuthToken = null;
            Start(() => new App());
            Assert.IsType<Views.LoginPage>(Screen);

            var email = AppFixture.NewEmail();
            Register(email, "secret", "other");
            Assert.Equal("Error: Passwords do not match", LastAlert);
            Assert.IsType<Views.RegisterPage>(Screen);
            // A mismatch keeps the user on the register page and turns the repeat entry red;
            // retyping it restores the default colour.
            Assert.Equal(Xamarin.Forms.Color.Red, Find<Xamarin.Forms.Entry>("MatchingPassword").TextColor);

            Type("MatchingPassword", "secret");
            Assert.Equal(Xamarin.Forms.Color.Default, Find<Xamarin.Forms.Entry>("MatchingPassword").TextColor);
            Click("RegisterButton");
            Assert.IsType<Views.AuthenticatePage>(Screen);

            // Prefixing "x" makes the code wrong, while the real code stays in the output for the
            // next attempt.
            Type("Code", "x" + AppFixture.MailedCode(email));
            Click("AuthoriseButton");
            Assert.Equal("Error: Incorrect Code", LastAlert);

            Type("Code", AppFixture.MailedCode(email));
            Click("AuthoriseButton");
            Assert.Equal("Success: Account Authenticated", LastAlert);
            Assert.IsType<Views.LoginPage>(Screen);

            LogIn(email, "secret");
            // A first login after confirmation goes to the details page, while users made by
            // LoggedInUser, who have logged in once already, land on the progress page.
            Assert.IsType<Views.UserDetailsPage>(Screen);
        }
    
        [Fact]
        public void LoginRoutesByAccountState()
        {
            var email = AppFixture.LoggedInUser();
            ApiHelper.AuthToken = null;
            Start(() => new App());

            LogIn(email, "wrong");
            Assert.Equal("Error: Incorrect email or password", LastAlert);
            Assert.IsType<Views.LoginPage>(Screen);

            LogIn(email, "secret");
            Assert.IsType<Views.ViewProgress>(Screen);

            var unconfirmed = AppFixture.NewEmail();
            ApiHelper.AuthToken = null;
            // This user is registered through the API but never confirmed, so login sends them to
            // the code page.
            ApiHelper.Post("api/register", new { FirstName = "A", Surname = "B", Email = unconfirmed, Password = "secret" });
            Start(() => new App());
            LogIn(unconfirmed, "secret");
            Assert.IsType<Views.AuthenticatePage>(Screen);
        }

        [Fact]
        public void ForgotAndResetPassword()
        {
            var email = AppFixture.LoggedInUser();
            ApiHelper.AuthToken = null;
            Start(() => new App());

            // The forgot-password link is the only label in the login page's stack, so Single
            // finds it.
            Tap(((Xamarin.Forms.StackLayout)((Xamarin.Forms.ScrollView)((Views.LoginPage)Screen).Content).Content).Children.OfType<Xamarin.Forms.Label>().Single());
            Assert.IsType<Views.SendResetPasswordPage>(Screen);
            Do(() => ((Views.SendResetPasswordPage)Screen).Model.Email = email);
            Click("SendCodeButton");
            Assert.IsType<Views.ResetPasswordPage>(Screen);

            // On the reset page the mailed code goes in the entry named Email.
            Type("Email", AppFixture.MailedCode(email));
            Type("NewPassword", "renewed");
            Type("ConfirmPassword", "other");
            Click("ResetPasswordButton");
            Assert.Equal("Error: Passwords do not match", LastAlert);

            Type("ConfirmPassword", "renewed");
            Click("ResetPasswordButton");
            Assert.IsType<Views.LoginPage>(Screen);

            LogIn(email, "renewed");
            Assert.IsType<Views.ViewProgress>(Screen);
        }
    }
}
