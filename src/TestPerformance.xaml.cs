/*
 * Lets the user pick an activity type for a performance test and routes to the next step. With GPS
 * tracking on Android it starts the performance service directly, on other platforms it opens a
 * distance page, and without GPS tracking it opens a manual-entry page. Each path reads the same
 * view model.
 */
using BRADADEX.App.Services;
using BRADADEX.App.ViewModels.TestPerformance;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPerformance : ContentPage
    {
        public TestPerformanceViewModel Model { get; set; }

        public TestPerformance(TestPerformanceViewModel model)
        {
            // Set before InitializeComponent so XAML bindings resolve against the model when the
            // page loads.
            BindingContext = Model = model;

            InitializeComponent();

            // Swim is offered only when GPS tracking is off.
            SwimButton.IsVisible = !model.IsGpsTracking;
        }

        private void WalkButton_Clicked(object sender, EventArgs e)
        {
            CompletePage((int)PerformanceType.Walk);
        }

        private void RunButton_Clicked(object sender, EventArgs e)
        {
            CompletePage((int)PerformanceType.Run);
        }

        private void BikeButton_Clicked(object sender, EventArgs e)
        {
            CompletePage((int)PerformanceType.Bike);
        }

        private void SwimButton_Clicked(object sender, EventArgs e)
        {
            CompletePage((int)PerformanceType.Swim);
        }

        private void RowButton_Clicked(object sender, EventArgs e)
        {
            CompletePage((int)PerformanceType.Row);
        }

        private async void CompletePage(int performanceTypeId)
        {
            // Stored first so the service and the pushed pages read the chosen type from the
            // shared model.
            Model.PerformanceTypeId = performanceTypeId;

            if (Model.IsGpsTracking)
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    // On Android no page is pushed, so this page stays shown.
                    Model.PerformanceService.Start(Model.PerformanceTypeId);
                }
                else
                    await Navigation.PushAsync(new TestPerformanceDistance(Model));
            }
            else
                await Navigation.PushAsync(new TestPerformanceManual(Model));
        }
    }
}
