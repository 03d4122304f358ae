/*
 * Runs a timed GPS test. StartStopwatch starts the platform tracker fetched in the constructor,
 * then a one-second timer counts down, refreshing the time and distance labels on each tick. At
 * zero the timer stops the tracker, posts the distance and opens the finished page.
 * PerformanceTypeId must be set before StartStopwatch, because it goes both to the tracker and to
 * the saved result.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using BRADADEX.App.ViewModels.Interfaces;
using BRADADEX.App.Views;
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace BRADADEX.App.ViewModels.TestPerformance
{
    /// <summary>
    /// Shared by the test screens. The GPS test runs for four minutes on the stopwatch.
    /// </summary>
    public class TestPerformanceViewModel : INotifyPropertyChanged
    {
        private const int TestSeconds = 240;

        public event PropertyChangedEventHandler PropertyChanged;

        private readonly INavigation navigation;
        private string stopWatchTimer;
        private string distance1String;

        public int PerformanceTypeId { get; set; }
        public bool IsGpsTracking { get; set; }
        public IPerformanceService PerformanceService { get; set; }

        public string StopWatchTimer
        {
            get { return stopWatchTimer; }
            set { stopWatchTimer = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StopWatchTimer))); }
        }

        public string Distance1String
        {
            get { return distance1String; }
            set { distance1String = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Distance1String))); }
        }

        public TestPerformanceViewModel(INavigation navigation)
        {
            this.navigation = navigation;
            PerformanceService = DependencyService.Get<IPerformanceService>();
        }

        /// <summary>
        /// Counts down from 04:00 once a second. At 00:00 the GPS stops, the test is saved for
        /// today and the finished screen shows its distance.
        /// </summary>
        public void StartStopwatch()
        {
            var secondsLeft = TestSeconds;

            PerformanceService.Start(PerformanceTypeId);
            // Shows 04:00 and the tracker's starting distance straight away, before the first tick
            // one second later.
            ShowProgress(secondsLeft);

            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                // Decrements before displaying: the first tick shows 03:59, and the 240th shows
                // 00:00 and ends the test.
                secondsLeft--;
                ShowProgress(secondsLeft);

                if (secondsLeft > 0)
                {
                    // Returning true keeps Device.StartTimer running; the false returned below
                    // stops it, so the callback runs 240 times.
                    return true;
                }

                PerformanceService.Stop();
                // The distance is read once, after Stop, and that same value is both saved and
                // shown.
                var distance1 = PerformanceService.Distance;

                ApiHelper.Post("api/userperformance",
                    new UserPerformanceModel
                    {
                        PerformanceTypeId = PerformanceTypeId,
                        Date = DateTime.Today,
                        Distance1 = distance1
                    });

                // Passes 0.0 for the second and third distances.
                navigation.PushAsync(new TestPerformanceFinished(new TestPerformanceFinishedViewModel(distance1, 0.0, 0.0)));
                return false;
            });
        }

        private void ShowProgress(int secondsLeft)
        {
            // Formatted as mm:ss; with at most 240 seconds, the minutes never go above 04.
            StopWatchTimer = TimeSpan.FromSeconds(secondsLeft).ToString(@"mm\:ss");
            Distance1String = PerformanceService.Distance.ToString("0.00") + " km";
        }
    }
}
