/*
 * Shows the user's activities in a list and lets the user step through them by date. The
 * constructor creates the view model, loads it and binds its UserActivities to the Activity list.
 * Swipes and arrow taps move the model's DateTo by seven days, reload, then rebind the list. The
 * add button pushes a TrackActivity page.
 */
using BRADADEX.App.ViewModels.Activity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewActitivites : ContentPage
    {
        public UserActivityViewModel Model { get; set; }

        public ViewActitivites()
        {
            // BindingContext is set before InitializeComponent, so the XAML bindings see the model
            // from the start.
            BindingContext = Model = new UserActivityViewModel();
            InitializeComponent();
            Model.Load();
            // Clearing ItemsSource first makes the list rebind even if Load kept the same
            // collection instance.
            Activity.ItemsSource = null;
            Activity.ItemsSource = Model.UserActivities;
        }

        private async void AddButtonActivity_Clicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new TrackActivity());

        }

        private void Activity_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

        }
        private void BoxDateSwipeLeft_Swiped(object sender, SwipedEventArgs e)
        {
            // Moves DateTo forward seven days, so the 10th becomes the 17th.
            Model.DateTo = Model.DateTo.AddDays(7);
            Model.Load();
            Activity.ItemsSource = null;
            Activity.ItemsSource = Model.UserActivities;
        }

        private void BoxDateSwipeRight_Swiped(object sender, SwipedEventArgs e)
        {
            Model.DateTo = Model.DateTo.AddDays(-7);
            Model.Load();
            Activity.ItemsSource = null;
            Activity.ItemsSource = Model.UserActivities;
        }

        private void DatesLeftArrow_Tapped(object sender, EventArgs e)
        {
            Model.DateTo = Model.DateTo.AddDays(-7);
            Model.Load();
            Activity.ItemsSource = null;
            Activity.ItemsSource = Model.UserActivities;
        }

        /// <summary>
        /// Does the same as the left swipe.
        /// </summary>
        private void DatesRightArrow_Tapped(object sender, EventArgs e)
        {
            Model.DateTo = Model.DateTo.AddDays(7);
            Model.Load();
            Activity.ItemsSource = null;
            Activity.ItemsSource = Model.UserActivities;
        }



    }
}
