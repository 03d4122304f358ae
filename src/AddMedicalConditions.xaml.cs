/*
 * Code-behind for a page where the user searches medical conditions, taps a result to add it, taps
 * an added one to remove it, and finishes by submitting. Each handler calls the view model, then
 * reassigns the two lists' sources so they show its updated collections. Finishing opens the
 * dashboard on success, otherwise an error alert.
 */
using System;
using BRADADEX.App.ViewModels.MedicalConditions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddMedicalConditions : ContentPage
    {
        public AddMedicalConditionViewModel Model { get; set; }

        public AddMedicalConditions()
        {
            //obtain viewmodel
            BindingContext = Model = new AddMedicalConditionViewModel();
            // The alert is attached to this delegate so Finish_Clicked can raise the same prompt.
            Model.DisplayUnsuccessfulPrompt += () => DisplayAlert("Error", "Something went wrong", "OK");

            InitializeComponent();

            // The named lists exist only after InitializeComponent, so their sources are set here.
            MedicalCondition.ItemsSource = Model.MedicalConditionsSearch;
            AddedMedicalConditions.ItemsSource = Model.AddedMedicalConditions;
        }

        void AutoSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            var searchbar = (SearchBar)sender;
            // For example, "a" does nothing, while "as" runs a search.
            if (searchbar.Text.Length > 1)//starts searching at second letter typed
            {
                Model.FindMedicalConditions(searchbar.Text);
                // Clearing the source first makes the list reload the same collection object with
                // its new contents.
                MedicalCondition.ItemsSource = null;
                MedicalCondition.ItemsSource = Model.MedicalConditionsSearch;
            }
        }

        void MedicalCondition_ItemSelected(Object sender, SelectedItemChangedEventArgs e)
        {
            //obtain the medcondition that was pressed
            var medCondition = (Models.MedicalCondition)e.SelectedItem;
            Model.AddMedicalCondition(medCondition);
            //refresh the lists
            MedicalCondition.ItemsSource = null;
            MedicalCondition.ItemsSource = Model.MedicalConditionsSearch;
            AddedMedicalConditions.ItemsSource = null;
            AddedMedicalConditions.ItemsSource = Model.AddedMedicalConditions;
        }

        void AddedMedicalConditions_ItemSelected(Object sender, SelectedItemChangedEventArgs e)
        {
            //obtain the medcondition that was pressed
            var medCondition = (Models.MedicalCondition)e.SelectedItem;
            // Tapping an entry in the added list removes it.
            Model.DeleteMedicalCondition(medCondition);
            //refresh the list
            AddedMedicalConditions.ItemsSource = null;
            AddedMedicalConditions.ItemsSource = Model.AddedMedicalConditions;
        }

        async void Finish_Clicked(Object sender, EventArgs e)
        {
            // A true result from Submit is the only path to the dashboard.
            if (Model.Submit())
                await Navigation.PushAsync(new Dashboard());

            else
                Model.DisplayUnsuccessfulPrompt();
        }
    }
}
