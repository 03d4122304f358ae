/*
 * Shows a chart of sleep hours from a view model that also serves as the page's binding context.
 * Swipes and arrow taps move the model's DateTo by one week, and each move reloads the chart. The
 * back button replaces the app's main page, and the add button opens the tracking page.
 */
using System;


using Microcharts;

using Xamarin.Forms;

using Xamarin.Forms.Xaml;




using BRADADEX.App.ViewModels.Wellness;

using System.Linq;



namespace BRADADEX.App.Views

{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class ViewWellness : ContentPage

    {



        public UserWellnessViewModel Model { get; set; }

        public ViewWellness()

        {

            // The model is assigned before InitializeComponent, so the XAML bindings see this same
            // instance from the start.
            BindingContext = Model = new UserWellnessViewModel();

            InitializeComponent();

            // Only the first chart from Load is displayed; First throws if Load returns nothing.
            HoursSleepChart.Chart = Model.Load().First();

        }



        protected override bool OnBackButtonPressed()

        {

            // This builds a new navigation stack rooted at Dashboard instead of popping this page;
            // returning true cancels the default back handling.
            Application.Current.MainPage = new NavigationPage(new Dashboard());

            return true;

        }



        private async void AddButtonWellness_Clicked(object sender, EventArgs e)

        {

            await Navigation.PushAsync(new TrackWellness());

        }



        private void Wellness_ItemSelected(object sender, SelectedItemChangedEventArgs e)

        {



        }



        private void BoxDateSwipeLeft_Swiped(object sender, SwipedEventArgs e)

        {

            // Swiping left moves the window one week later, the same as the right arrow. For
            // example, a DateTo of the 10th becomes the 17th.
            Model.DateTo = Model.DateTo.AddDays(7);

            HoursSleepChart.Chart = Model.Load().First();

        }



        private void BoxDateSwipeRight_Swiped(object sender, SwipedEventArgs e)

        {

            // Swiping right moves the window one week earlier, the same as the left arrow.
            Model.DateTo = Model.DateTo.AddDays(-7);

            HoursSleepChart.Chart = Model.Load().First();

        }



        private void DatesLeftArrow_Tapped(object sender, EventArgs e)

        {

            Model.DateTo = Model.DateTo.AddDays(-7);

            HoursSleepChart.Chart = Model.Load().First();

        }



        private void DatesRightArrow_Tapped(object sender, EventArgs e)

        {

            Model.DateTo = Model.DateTo.AddDays(7);

            HoursSleepChart.Chart = Model.Load().First();

        }

    }

}
