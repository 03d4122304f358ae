/*
 * Drives performance tests in four ways: a manual entry, a timed GPS run fed by a route file and
 * the moved clock, an app started with a distance ready, and progress charts built from data
 * posted through the API. SavedTests reads back what the server stored for the logged-in user.
 */
using System;
using System.IO;
using System.Linq;
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using Microcharts.Forms;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;
using static BRADADEX.App.Tests.Driver;

namespace BRADADEX.App.Tests
{
    [Collection("App")]
    public class PerformanceTests
    {
        /// <summary>
        /// Opens the add page from the Performances menu, then picks how the test is taken and
        /// which kind it is.
        /// </summary>
        private static void OpenTest(string way, string type)
        {
            Choose("Performances");
            Click("AddButton");
            Click(way);
            Click(type);
        }

        private static UserPerformanceModel[] SavedTests()
        {
            return JsonConvert.DeserializeObject<UserPerformanceModel[]>(ApiHelper.Get("api/userperformance"));
        }

        [Fact]
        public void ManualTestSavedAndListedByWeek()
        {
            AppFixture.LoggedInUser();
            Start(() => new App());
            OpenTest("ManualButton", "RowButton");
            Type("DistanceEntry", "1");
            // One kilometre plus 250 metres gives the 1.25 km checked below.
            Type("DistanceEntryMetres", "250");
            Click("SubmitDistanceButton");
            Assert.Equal("Success: Performance Tracked", LastAlert);
            // The back press leaves the saved test and returns to the progress page.
            Do(() => AppFixture.Host.App.MainPage.SendBackButtonPressed());
            Assert.IsType<Views.ViewProgress>(Screen);

            Choose("Performances");
            var test = Find<ListView>("Performances").ItemsSource.Cast<UserPerformanceModel>().Single();
            Assert.Equal(("Row", 1.25, DateTime.Today), (test.PerformanceTypeDesc, test.Distance1, test.Date));
            // The previous week holds no test, so the list empties.
            Tap(Find<Label>("DatesLeft"));
            Assert.Empty(Find<ListView>("Performances").ItemsSource.Cast<object>());
        }

        [Fact]
        public void GpsTestRunsFourMinutesAndSavesTheRoute()
        {
            var route = Path.GetTempFileName();
            // The fixes are 0.005 degrees of latitude apart, about 0.556 km each, and the route
            // service yields one fix per clock second after its start.
            File.WriteAllLines(route, new[] { "53.3000,-6.2600", "53.3050,-6.2600", "53.3100,-6.2600" });
            Environment.SetEnvironmentVariable("GPS_ROUTE", route);
            AppFixture.LoggedInUser();
            Start(() => new App());
            OpenTest("GPSButton", "RunButton");
            Assert.IsType<Views.TestPerformanceDistance>(Screen);

            Click("StopwatchButton");
            Assert.Equal("04:00", Find<Label>("Stopwatch").Text);
            // After two seconds the service takes two fixes, one leg, shown rounded as 0.56 km.
            MoveClock(TimeSpan.FromSeconds(2));
            Assert.Equal(("03:58", "0.56 km"), (Find<Label>("Stopwatch").Text, Find<Label>("DistanceOne").Text));
            MoveClock(TimeSpan.FromSeconds(237));
            Assert.Equal("00:01", Find<Label>("Stopwatch").Text);
            // At 240 seconds all three fixes count, two legs or about 1.11 km, and the test
            // finishes and saves with the type id 2 checked below.
            MoveClock(TimeSpan.FromSeconds(1));

            Assert.IsType<Views.TestPerformanceFinished>(Screen);
            Assert.Equal("1.11 km", Find<Label>("DistanceOne").Text);
            Assert.Equal((2, 1.11), (SavedTests().Single().PerformanceTypeId, Math.Round(SavedTests().Single().Distance1, 2)));
            // The variable is read at each Start, so clearing it leaves later GPS starts with no
            // route.
            Environment.SetEnvironmentVariable("GPS_ROUTE", null);
        }

        [Fact]
        public void AppStartedWithDistanceShowsFinishedTest()
        {
            AppFixture.LoggedInUser();
            // The distance constructor opens straight on the finished page, as a start after a
            // background GPS test does.
            Start(() => new App(1.25));
            Assert.Equal("1.25 km", Find<Label>("DistanceOne").Text);
            Click("OkButton");
            Assert.IsType<Views.ViewProgress>(Screen);
        }

        [Fact]
        public void ProgressChartsFromTheUsersData()
        {
            AppFixture.LoggedInUser();
            Start(() => new App());
            Assert.True(Find<ContentView>("NoStats").IsVisible);
            Assert.False(Find<ContentView>("Stats").IsVisible);

            ApiHelper.Post("api/useractivity", new UserActivityModel { ActivityTypeId = 1, Date = DateTime.Today, Minutes = 30, Intensity = 5 });
            ApiHelper.Post("api/useractivity", new UserActivityModel { ActivityTypeId = 1, Date = DateTime.Today.AddDays(-2), Minutes = 30, Intensity = 5 });
            // The workload figures match minutes times intensity: 150 today and 150 two days back,
            // against 240 eight days back in the previous week; 300 against 240 gives 125%.
            ApiHelper.Post("api/useractivity", new UserActivityModel { ActivityTypeId = 1, Date = DateTime.Today.AddDays(-8), Minutes = 60, Intensity = 4 });
            foreach (var distance in new[] { 0.5, 0.6, 0.7, 0.8, 0.9, 1.0 })
            {
                ApiHelper.Post("api/userperformance", new UserPerformanceModel { PerformanceTypeId = 2, Date = DateTime.Today, Distance1 = distance });
            }

            Choose("My Progress");
            Assert.True(Find<ContentView>("Stats").IsVisible);
            Assert.Equal("This week's workload is 125% of last week's", Find<Label>("RollingIndexPercentileLabel").Text);
            // The seven daily bars end today, so the day two days back is the fifth bar and today
            // is the last.
            Assert.Equal(new float[] { 0, 0, 0, 0, 150, 0, 150 }, Find<ChartView>("WorkloadChart").Chart.Entries.Select(x => x.Value));
            // Only the last five of the six tests are charted, so 0.5 drops out; the speeds match
            // distance over four minutes, since 0.6 km in 4/60 h is 9 km/h.
            Assert.Equal(new float[] { 9, 10.5f, 12, 13.5f, 15 }, Find<ChartView>("SpeedChart").Chart.Entries.Select(x => x.Value));
            Assert.Equal(new float[] { 0.6f, 0.7f, 0.8f, 0.9f, 1 }, Find<ChartView>("CapacityChart").Chart.Entries.Select(x => x.Value));
        }
    }
}
