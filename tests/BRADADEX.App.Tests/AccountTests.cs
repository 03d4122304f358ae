using BRADADEX.App.Services;
using Xunit;
using static BRADADEX.App.Tests.Driver;

namespace BRADADEX.App.Tests
{
    [Collection("App")]
    public class AccountTests
    {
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
            ApiHelper.AuthToken = null;
            Start(() => new App());
            Assert.IsType<Views.LoginPage>(Screen);

            var email = AppFixture.NewEmail();
            Register(email, "secret", "other");
            Assert.Equal("Error: Passwords do not match", LastAlert);
            Assert.IsType<Views.RegisterPage>(Screen);

            Type("MatchingPassword", "secret");
            Click("RegisterButton");
            Assert.IsType<Views.AuthenticatePage>(Screen);

            Type("Code", "x" + AppFixture.MailedCode(email));
            Click("AuthoriseButton");
            Assert.Equal("Error: Incorrect Code", LastAlert);

            Type("Code", AppFixture.MailedCode(email));
            Click("AuthoriseButton");
            Assert.Equal("Success: Account Authenticated", LastAlert);
            Assert.IsType<Views.LoginPage>(Screen);

            LogIn(email, "secret");
            Assert.IsType<Views.UserDetailsPage>(Screen);
        }
    }
}
