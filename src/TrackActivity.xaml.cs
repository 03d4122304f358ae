/*
 * Lets the user submit an activity: builds its view model, loads activity types, snaps the
 * intensity slider to whole steps, and on a successful request replaces the app's root page with
 * the dashboard.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BRADADEX.App.ViewModels.Activity;
using BRADADEX.App.Views;
using Newtonsoft.Json;
using BRADADEX.App.ViewModels.Menu;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackActivity : ContentPage
    {
        public TrackActivityModel Model { get; set; }

        public TrackActivity()
        {
            // One instance serves as both binding context and Model, so bindings and handlers
            // share state.
            this.BindingContext = Model = new TrackActivityModel();
            Model.LoadActivityTypes();

            Model.DisplayPrompt = (title, message) =>
            {
                DisplayAlert(title, message, "OK");
            };

            InitializeComponent();
        }

        void Intensity_ValueChanged (System.Object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            var slider = (Slider)sender;
            var step = 1;
            // 2.6 becomes 3; Math.Round rounds halves to even, so 2.5 becomes 2.
            var newStep = Math.Round(e.NewValue / step);

            // This re-raises ValueChanged, but an already-rounded value rounds to itself, so it
            // stops there.
            slider.Value = newStep * step;

            Model.Intensity = slider.Value;
            Model.SetIntensityDescription();
        }

        void TrackActivity_Clicked(object sender, EventArgs e)
        {
            var response = Model.TrackActivity();

            if(response.IsSuccessStatusCode)
            {
                Model.DisplayPrompt("Success", "Activity Tracked");
                // This replaces the whole navigation stack, so the user cannot navigate back to
                // this page.
                Application.Current.MainPage = new NavigationPage(new Dashboard());
            }
            else
            {
                Model.DisplayPrompt("Error", response.ReasonPhrase);
            }
        }

        void ShowMessage(string title, string message)
        {
            DisplayAlert(title, message, "OK");
        }
    }
}
