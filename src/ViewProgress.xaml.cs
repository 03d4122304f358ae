/*
 * Shows three statistics charts from UserStatisticsViewModel, or a no-data panel when there are
 * none, and opens entry pages for performance, activity and wellness. The model is created once,
 * but charts are reloaded each time the page appears, so coming back from an entry page shows
 * fresh charts.
 */
using System;
using System.Linq;
using BRADADEX.App.ViewModels.UserDetails;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewProgress : ContentPage
    {
        public UserStatisticsViewModel Model { get; set; }
        public ViewProgress()
        {
            // The binding context is set before InitializeComponent, so the XAML bindings attach
            // to the same instance held in Model.
            BindingContext = Model = new UserStatisticsViewModel();
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Load the charts
            var charts = Model.LoadCharts();
            if (charts.Any())
            {
                // Stats is visible and NoStats hidden once more each time the page appears with
                // data.
                Stats.IsVisible = true;
                NoStats.IsVisible = false;
                // A non-empty result is read as three charts in a fixed order: workload, speed,
                // capacity.
                WorkloadChart.Chart = charts[0];
                SpeedChart.Chart = charts[1];
                CapacityChart.Chart = charts[2];
            }
            else
            {
                NoStats.IsVisible = true;
                Stats.IsVisible = false;
            }
        }

        private async void AddButtonPerformance_Clicked(object sender, EventArgs e)
        {
            // Each click pushes a new page instance onto the navigation stack.
            await Navigation.PushAsync(new TestPerformanceCalculation());
        }

        private async void AddButtonActivity_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new TrackActivity());
        }

        private async void AddButtonWellness_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new TrackWellness());
        }
    }
}
