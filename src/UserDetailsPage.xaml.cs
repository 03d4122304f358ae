/*
 * Edits a user's profile details, either as a step in first-time setup or as a later update. The
 * constructor loads the view model, binds it, builds the controls, then copies each loaded choice
 * into its picker by matching IDs. Picker handlers relabel the height and weight fields for the
 * chosen unit, and text handlers cap entry lengths. A successful submit sends first-login users to
 * the injuries page and returns others to a new dashboard.
 */
using System;
using BRADADEX.App.Models;
using BRADADEX.App.ViewModels.UserDetails;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserDetailsPage : ContentPage
    {
        /// <summary>
        /// Decides both the button label and where a successful submit leads.
        /// </summary>
        private bool IsFirstLogin;

        public UserDetailsViewModel Model { get; set; }

        public UserDetailsPage(bool isFirstLogin)
        {
            IsFirstLogin = isFirstLogin;
            // The picker indices are set only after InitializeComponent, since the named pickers
            // exist only once it has run.
            BindingContext = Model = new UserDetailsViewModel();
            Model.Load();
            Model.DisplayPrompt += (title, message) => DisplayAlert(title, message, "OK");

            InitializeComponent();

            if (Model.Gender != null)
            {
                // FindIndex gives -1 when the saved ID is not in the list, which leaves the picker
                // with no selection.
                GenderPicker.SelectedIndex = Model.Genders.FindIndex(x => x.GenderId == Model.Gender.GenderId);
            }

            if (Model.HeightMeasurement != null)
            {
                HeightMeasurementPicker.SelectedIndex = Model.HeightMeasurements.FindIndex(x => x.MeasurementId == Model.HeightMeasurement.MeasurementId);
            }

            if (Model.WeightMeasurement != null)
            {
                WeightMeasurementPicker.SelectedIndex = Model.WeightMeasurements.FindIndex(x => x.MeasurementId == Model.WeightMeasurement.MeasurementId);
            }

            if (Model.Sport != null)
            {
                SportPicker.SelectedIndex = Model.Sports.FindIndex(x => x.SportId == Model.Sport.SportId);
            }

            if (Model.Country != null)
            {
                CountryPicker.SelectedIndex = Model.Countries.FindIndex(x => x.CountryId == Model.Country.CountryId);
            }
            else
            {
                // The XAML's SelectedIndex is set before the countries are bound, which drops it;
                // a new user starts on that same country.
                CountryPicker.SelectedIndex = 106;
            }

            if (!isFirstLogin)
            {
                Next.Text = "Update";
            }
        }

        private async void Next_Clicked(object sender, EventArgs e)
        {
            // Submit reports whether the save worked; on failure the user stays on this page and
            // sees a generic error.
            if (Model.Submit())
            {
                if (IsFirstLogin)
                {
                    await Navigation.PushAsync(new Injuries(true));
                }
                else
                {
                    Model.DisplayPrompt("Success", "Details Changed");
                    // Replacing MainPage with a new NavigationPage discards the current navigation
                    // stack, so there is no way back to this page.
                    Application.Current.MainPage = new NavigationPage(new Dashboard());
                }
            }
            else
            {
                Model.DisplayPrompt("Error", "Something went wrong");
            }
        }

        private void WeightMeasurementPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedWeightMeasurement = (MeasurementModel)(sender as Picker).SelectedItem;

            WeightPrimaryFigureLabel.Text = selectedWeightMeasurement.MeasurementDesc;
            // Only measurement 1 shows the secondary figure entry and its label; any other unit
            // hides both.
            WeightSecondaryFigureEntry.IsVisible = WeightSecondaryFigureLabel.IsVisible = selectedWeightMeasurement.MeasurementId == 1;
        }

        private void HeightMeasurementPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedHeightMeasurement = (MeasurementModel)(sender as Picker).SelectedItem;

            HeightPrimaryFigureLabel.Text = selectedHeightMeasurement.MeasurementDesc;
            HeightSecondaryFigureEntry.IsVisible = HeightSecondaryFigureLabel.IsVisible = selectedHeightMeasurement.MeasurementId == 1;
        }

        /// <summary>
        /// Removes one trailing character when the text is longer than length + 1, so with length 3
        /// "12345" becomes "1234" while "1234" is kept. Null text is ignored.
        /// </summary>
        private void LimitCharacters(Entry entry, int length)
        {
            var entryText = entry.Text;
            if (entryText != null && entryText.Length > (length + 1))
            {
                entry.Text = entryText.Remove(entryText.Length - 1);
            }
        }

        private void HeightPrimaryFigureEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            LimitCharacters(HeightPrimaryFigureEntry, 3);
        }

        private void HeightSecondaryFigureEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            LimitCharacters(HeightSecondaryFigureEntry, 2);
        }

        private void WeightSecondaryFigureEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            LimitCharacters(WeightSecondaryFigureEntry, 3);
        }

        private void WeightPrimaryFigureEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            LimitCharacters(WeightPrimaryFigureEntry, 2);
        }
    }
}
