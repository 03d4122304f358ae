/*
 * Runs a mood-tracking page bound to a wellness view model. The constructor hooks up the success
 * alert and, if the model already has a positive mood level, replays the slider handler so the
 * description matches it. Each switch sends a fixed mood code to the model, and the slider snaps
 * to whole steps. The button submits and, on success, shows the alert and makes a dashboard the
 * new main page.
 */
using BRADADEX.App.ViewModels.Wellness;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackMood : ContentPage
    {
        public TrackWellnessViewModel Model;

        public TrackMood(TrackWellnessViewModel model)
        {
            try
            {
                // The model is set as binding context before InitializeComponent, so the XAML
                // bindings resolve against it as they are created.
                BindingContext = Model = model;
                Model.DisplaySuccessPrompt += () => DisplayAlert("Success", "Wellness Tracked", "OK");
                InitializeComponent();

                // A level of zero or below skips the replay and leaves the slider at its XAML
                // value.
                if (Model.MoodLevel > default(double))
                {
                    MoodLevel_ValueChanged(MoodLevel, new ValueChangedEventArgs(0, Model.MoodLevel));
                }
            }
            catch
            {
                throw;
            }
        }

        void TrackMoodButton_Clicked(object sender, System.EventArgs e)
        {
            if (Model.Submit())
            {
                Model.DisplaySuccessPrompt();
                // Assigning MainPage replaces the whole navigation stack, so back cannot return
                // here.
                Application.Current.MainPage = new NavigationPage(new Dashboard());
            }
        }       

        void UserMoods_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }

        private void Calm_Toggled(object sender, ToggledEventArgs e)
        {
            // The same code is sent whether the switch turns on or off, because e.Value is not
            // read.
            Model.UpdateUserMood("1");
        }

        private void Grateful_Toggled(object sender, ToggledEventArgs e)
        {
            Model.UpdateUserMood("2");
        }

        private void Excited_Toggled(object sender, ToggledEventArgs e)
        {
            Model.UpdateUserMood("3");
        }

        private void InControl_Toggled(object sender, ToggledEventArgs e)
        {
            Model.UpdateUserMood("4");
        }

        private void Stressed_Toggled(object sender, ToggledEventArgs e)
        {
            Model.UpdateUserMood("5");
        }

        private void Worried_Toggled(object sender, ToggledEventArgs e)
        {
            Model.UpdateUserMood("6");
        }

        private void MoodLevel_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            Slider slider = sender as Slider;
            int step = 1;
            // Math.Round rounds halves to even by default, so 3.6 becomes 4 and 2.5 becomes 2.
            double newStep = System.Math.Round(e.NewValue / step);
            // A changed value raises ValueChanged again, and the already whole value then rounds
            // to itself.
            slider.Value = newStep * step;
            Model.MoodLevel = slider.Value;
            Model.SetMoodDescription();
        }
    }
}
