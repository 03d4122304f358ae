/*
 * Shows a finished-test page bound to the supplied view model; its OK button swaps the app's main
 * page for a fresh dashboard navigation stack.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BRADADEX.App.ViewModels.TestPerformance;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPerformanceFinished : ContentPage
    {
        public TestPerformanceFinishedViewModel Model { get; set; }

        public TestPerformanceFinished(TestPerformanceFinishedViewModel model)
        {
            // Set before InitializeComponent so XAML bindings resolve against the model as the
            // page loads.
            BindingContext = Model = model;
            InitializeComponent();
        }

        void OkButton_Clicked(object sender, EventArgs e)
        {
            //keep from going back to this screen
            Application.Current.MainPage = new NavigationPage(new Dashboard());
        }

        protected override bool OnBackButtonPressed()
        {
            // False lets the platform's default back handling run.
            return false;
        }
    }
}
