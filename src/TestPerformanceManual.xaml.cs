using BRADADEX.App.ViewModels.TestPerformance;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPerformanceManual : ContentPage
    {
        public TestPerformanceManualViewModel Model { get; set; }

        public TestPerformanceManual(TestPerformanceViewModel model)
        {
            BindingContext = Model = new TestPerformanceManualViewModel(model);
            // DisplayAlert's task is discarded, so the handler returns before the alert closes; on
            // success the dashboard below replaces this page without waiting for the user to dismiss it.
            Model.DisplayPrompt += (string title, string message) => DisplayAlert(title, message, "OK");

            // The view model is created and set as BindingContext before the XAML loads, so
            // bindings resolve against it from the start.
            InitializeComponent();
        }

        private void SubmitDistanceButton_Clicked(object sender, EventArgs e)
        {
            if(Model.SubmitTest())
            {
                Model.DisplayPrompt("Success", "Performance Tracked");
                // Replacing MainPage clears the navigation stack, so Back cannot return to the
                // submitted form.
                Application.Current.MainPage = new NavigationPage(new Dashboard());
            }
            else
            {
                Model.DisplayPrompt("Error", "Something went wrong");
            }
        }

        private void DistanceEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(DistanceEntry.Text.Length > 3)
            {
                // Drops the last character, not the extra one, so pasting several digits at once
                // is trimmed one character per TextChanged until three remain.
                DistanceEntry.Text = DistanceEntry.Text.Remove(DistanceEntry.Text.Length - 1);
            }
        }

        private void DistanceEntryMetres_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (DistanceEntryMetres.Text.Length > 3)
            {
                DistanceEntryMetres.Text = DistanceEntryMetres.Text.Remove(DistanceEntryMetres.Text.Length - 1);
            }
        }
    }
}
