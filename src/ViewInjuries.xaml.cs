/*
 * Binds the page to a new injuries view model and, when the add button is clicked, pushes an
 * Injuries page built with false.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BRADADEX.App.ViewModels.Injuries;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewInjuries : ContentPage
    {

        public ViewInjuriesViewModel Model { get; set; }

        public ViewInjuries()
        {
            InitializeComponent();

            // Model and BindingContext hold the same instance, so code reading Model sees the data
            // the XAML bindings display.
            BindingContext = Model = new ViewInjuriesViewModel();
        }

        void Injuries_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
         
        }

        private async void AddButtonInjury_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Injuries(false));
        }
    }
}
