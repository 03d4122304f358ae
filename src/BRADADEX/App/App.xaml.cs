/*
 * Starts the app with a NavigationPage rooted at MainPage after fixing the default thread culture;
 * the second constructor also hands MainPage a finished-test view model built from one distance.
 */
using System.Globalization;
using BRADADEX.App.ViewModels.Authorisation;
using BRADADEX.App.ViewModels.TestPerformance;
using BRADADEX.App.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public LoginViewModel Model { get; set; }
        public App()
        {
            InitializeComponent();

            // Set before any page is built, so number and date formatting in the pages follows
            // en-IE.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-IE");

            // Wrapping MainPage in a NavigationPage gives it a navigation stack for pushing
            // further pages.
            MainPage = new NavigationPage(new MainPage());
        }

        public App(double distance1)
        {
            InitializeComponent();

            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-IE");

            // Only the first value comes from the caller; the other two are passed as zero.
            TestPerformanceFinishedViewModel testPerformanceFinishedViewModel = new TestPerformanceFinishedViewModel(
                                                                                                                     distance1,
                                                                                                                     0.0,
                                                                                                                     0.0);

            MainPage = new NavigationPage(new MainPage(testPerformanceFinishedViewModel));
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
