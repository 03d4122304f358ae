/*
 * Lets the user record injuries on a Xamarin.Forms page backed by an AddInjuryViewModel. The
 * constructor wires the model's prompts to DisplayAlert and loads the injury-type list, which is
 * refiltered whenever an area is picked. Adding an injury calls the model's Submit synchronously.
 * During first login a success clears the form for another entry; otherwise it opens Dashboard.
 * The other buttons and taps push AddMedicalConditions or Dashboard.
 */
using BRADADEX.App.ViewModels.Injuries;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Injuries : ContentPage
    {
        bool IsFirstLogin { get; set; }
        public AddInjuryViewModel Model { get; set; }

        public Injuries(bool isFirstLogin)
        {
            IsFirstLogin = isFirstLogin;
            // Model and BindingContext hold the same instance, so the XAML bindings and the
            // handlers below read and write shared state.
            BindingContext = Model = new AddInjuryViewModel();
            Model.DisplayPrompt = (title, message) => DisplayAlert(title, message, "OK");
            InitializeComponent();
            // Named controls such as InjuryTypes exist only after InitializeComponent, so this
            // must follow it.
            InjuryTypes.ItemsSource = Model.InjuryTypes;
            if (isFirstLogin)
            {
                Finish.IsVisible = true;
            }
        }

        private void InjuryAreas_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;

            // SelectedIndex is zero-based and shifted by one, so the first area passes 1.
            Model.FilterInjuryTypes(picker.SelectedIndex + 1);
            // Clearing before reassigning makes the list redraw even when FilterInjuryTypes keeps
            // the same collection instance.
            InjuryTypes.ItemsSource = null;
            InjuryTypes.ItemsSource = Model.InjuryTypes;
        }

        private async void Finish_Clicked(object sender, EventArgs e)
        {
            if (IsFirstLogin)
            {
                await Navigation.PushAsync(new AddMedicalConditions());
            }
            else
            {
                await Navigation.PushAsync(new Dashboard());
            }            
        }

        private async void Skip_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AddMedicalConditions());
        }

        private void AddInjury_Clicked(object sender, EventArgs e)
        {
            var response = Model.Submit();

            if (response.IsSuccessStatusCode)
            {
                Model.DisplayPrompt("Success", "Injury Added");

                // First-login users stay here with a cleared form so they can add more injuries.
                if (!IsFirstLogin)
                {
                    NavigateToDashboard();
                }
                else
                {
                    ResetData();
                }                
            }
            else
            {
                Model.DisplayPrompt("Error", response.ReasonPhrase);
            }            
        }

        private void IsInjuryDateKnownSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            InjuryDateLabel.IsVisible = e.Value;
            InjuryDate.IsVisible = e.Value;
        }

        private void PainLevel_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            Slider slider = GetSliderValue(sender, e);
            Model.PainLevel = slider.Value;
        }

        /// <summary>
        /// Snaps the slider to whole steps: 3.6 becomes 4, and Math.Round's default gives 2.5 as 2.
        /// </summary>
        private static Slider GetSliderValue(object sender, ValueChangedEventArgs e)
        {
            var slider = sender as Slider;
            int step = 1;
            var newStep = Math.Round(e.NewValue / step);

            slider.Value = newStep * step;
            return slider;
        }

        private void ResetData()
        {
            Model.InjuryDate = null;
            Model.InjuryDesc = null;
            Model.InjuryArea = null;
            Model.Injury = null;
            Model.ActivityType = null;
            Model.PainLevel = 0;
            PainLevel.Value = 0;
            // Turning the switch off raises Toggled when it was on, which hides the date label and
            // picker.
            IsInjuryDateKnownSwitch.IsToggled = false;
        }

        private async void NavigateToDashboard()
        {
            await Navigation.PushAsync(new Dashboard());
        }

        private async void NavigateToMedConditions_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AddMedicalConditions());
        }
    }
}
