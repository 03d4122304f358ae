/*
 * Checks that each dashboard menu item puts its page on screen, and that Logout drops the held
 * token and returns to the login page.
 */
using System;
using BRADADEX.App.Services;
using Xunit;
using static BRADADEX.App.Tests.Driver;

namespace BRADADEX.App.Tests
{
    [Collection("App")]
    public class MenuTests
    {
        [Fact]
        public void MenuOpensEachPageAndLogsOut()
        {
            AppFixture.LoggedInUser();
            Start(() => new App());
            Assert.IsType<Views.ViewProgress>(Screen);

            var pages = new (string Title, Type Page)[]
            {
                ("Performances", typeof(Views.TestPerformanceList)),
                ("My Progress", typeof(Views.ViewProgress)),
                ("Wellness", typeof(Views.ViewWellness)),
                ("Activities", typeof(Views.ViewActitivites)),
                ("Medical Conditions", typeof(Views.AddMedicalConditions)),
                ("Injuries", typeof(Views.ViewInjuries)),
                ("Your Details", typeof(Views.UserDetailsPage))
            };
            // Items are chosen in order, each from whatever page the previous choice left showing,
            // so every step also reaches the menu from a different page.
            foreach (var page in pages)
            {
                Choose(page.Title);
                Assert.IsType(page.Page, Screen);
            }

            Choose("Logout");
            Assert.Null(ApiHelper.AuthToken);
            Assert.IsType<Views.LoginPage>(Screen);
        }
    }
}
