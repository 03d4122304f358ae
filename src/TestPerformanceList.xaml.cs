/*
 * Shows a page of user performances for a window ending at Model.DateTo. Swipes and arrow taps
 * move that date one week forward or back, then call Model.Load and rebind the list. The add
 * button opens a calculation page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BRADADEX.App.ViewModels.TestPerformance;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPerformanceList : ContentPage
    {
        public UserPerformanceViewModel Model { get; set; }
        public TestPerformanceList()
        {
            // The same view model instance is the page's binding context and the Model used in
            // code, and it is set before InitializeComponent.
            BindingContext = Model = new UserPerformanceViewModel();
            InitializeComponent();

            Model.Load();

            // Setting ItemsSource to null first makes the list rebind even when UserPerformances
            // is the same collection instance as before.
            this.Performances.ItemsSource = null;
            this.Performances.ItemsSource = Model.UserPerformances;
        }

        async private void AddButton_Clicked(object sender, EventArgs e)
        {
            // The list is not reloaded when this page is pushed.
            await Navigation.PushAsync(new TestPerformanceCalculation());
        }

        private void Performances_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

        }

        private void BoxDateSwipeLeft_Swiped(object sender, SwipedEventArgs e)
        {
            // A left swipe moves the window one week forward, so a DateTo of the 10th becomes the
            // 17th.
            Model.DateTo = Model.DateTo.AddDays(7);
            Model.Load();

            this.Performances.ItemsSource = null;
            this.Performances.ItemsSource = Model.UserPerformances;
        }

        private void BoxDateSwipeRight_Swiped(object sender, SwipedEventArgs e)
        {
            // A right swipe steps back one week, the same as the left arrow.
            Model.DateTo = Model.DateTo.AddDays(-7);
            Model.Load();

            this.Performances.ItemsSource = null;
            this.Performances.ItemsSource = Model.UserPerformances;
        }

        private void DatesLeftArrow_Tapped(object sender, EventArgs e)
        {
            Model.DateTo = Model.DateTo.AddDays(-7);
            Model.Load();

            this.Performances.ItemsSource = null;
            this.Performances.ItemsSource = Model.UserPerformances;
        }

        private void DatesRightArrow_Tapped(object sender, EventArgs e)
        {
            // The right arrow matches the left swipe.
            Model.DateTo = Model.DateTo.AddDays(7);
            Model.Load();

            this.Performances.ItemsSource = null;
            this.Performances.ItemsSource = Model.UserPerformances;

        }
    }
}
