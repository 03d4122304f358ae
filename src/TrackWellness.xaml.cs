/*
 * Keeps a wellness view model's sleep and energy values in whole steps from three sliders, then
 * hands the same model to the mood page. Each slider handler rounds the new value, writes it back
 * to the slider and copies it into the model.
 */
using BRADADEX.App.ViewModels.Wellness;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackWellness : ContentPage
    {
        public TrackWellnessViewModel Model;
        public TrackWellness()
        {
            // Set before InitializeComponent so the XAML bindings find the model as soon as they
            // are built.
            BindingContext = Model = new TrackWellnessViewModel();
            InitializeComponent();


            // Stored values above zero are replayed through their handlers so slider and model
            // start rounded; zero values are left as they are.
            if (Model.EnergyLevel > 0)
            {
                EnergyLevel_ValueChanged(EnergyLevel, new ValueChangedEventArgs(0, Model.EnergyLevel));
            }
            if (Model.HoursSleep > 0)
            {
                HoursSleep_ValueChanged(HoursSleep, new ValueChangedEventArgs(0, Model.HoursSleep));
            }
            if (Model.SleepQuality > 0)
            {
                SleepQuality_ValueChanged(SleepQuality, new ValueChangedEventArgs(0, Model.SleepQuality));
            }
        }
        private async void TrackWellnessButton_Clicked(object sender, System.EventArgs e)
        {
            // The same model instance travels on, so the next page keeps adding to it.
            await Navigation.PushAsync(new TrackMood(Model), true);
        }
        private void HoursSleep_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            Slider slider = GetSliderValue(sender, e);
            Model.HoursSleep = slider.Value;
        }
        private void SleepQuality_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            Slider slider = GetSliderValue(sender, e);
            Model.SleepQuality = slider.Value;
        }
        private void EnergyLevel_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            Slider slider = GetSliderValue(sender, e);
            Model.EnergyLevel = slider.Value;
        }

        /// <summary>
        /// The sender must be a Slider. Math.Round uses banker's rounding, so with step 1 the value
        /// 6.6 becomes 7 and 6.5 becomes 6.
        /// </summary>
        private static Slider GetSliderValue(object sender, ValueChangedEventArgs e)
        {
            var slider = sender as Slider;
            int step = 1;

            var newStep = Math.Round(e.NewValue / step);
            slider.Value = newStep * step;
            return slider;
        }
    }
}
