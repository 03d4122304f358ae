/*
 * Covers wellness and activity tracking through their pages. Wellness values are entered over two
 * steps, saved, charted as a week of sleep bars and loaded back into a new form. An activity is
 * checked, saved and listed by week. DatesLeft and DatesRight step the shown week back and
 * forward.
 */
using System;
using System.Linq;
using BRADADEX.App.Models;
using Microcharts.Forms;
using Xamarin.Forms;
using Xunit;
using static BRADADEX.App.Tests.Driver;

namespace BRADADEX.App.Tests
{
    [Collection("App")]
    public class TrackingTests
    {
        /// <summary>
        /// Returns the seven daily sleep values of the chart on screen, oldest first and today
        /// last.
        /// </summary>
        private static float[] HoursSleepBars()
        {
            return Find<ChartView>("HoursSleepChart").Chart.Entries.Select(x => x.Value).ToArray();
        }

        [Fact]
        public void WellnessAndMoodSavedThenPreloaded()
        {
            AppFixture.LoggedInUser();
            Start(() => new App());
            Choose("Wellness");
            Click("AddButtonWellness");

            // 7.6 hours shows as 8, both in the chart and in the preloaded form.
            Do(() => Find<Slider>("HoursSleep").Value = 7.6);
            Do(() => Find<Slider>("SleepQuality").Value = 3);
            Do(() => Find<Slider>("EnergyLevel").Value = 4);
            Do(() => Find<Switch>("Complaint").IsToggled = true);
            Click("TrackWellnessButton");

            // A mood level of 4.3 is named Very Good, the name given to level 4.
            Do(() => Find<Slider>("MoodLevel").Value = 4.3);
            Assert.Equal("Very Good", Find<Label>("MoodLevelNumber").Text);
            Do(() => Find<Switch>("Calm").IsToggled = true);
            Do(() => Find<Switch>("Excited").IsToggled = true);
            // The two steps save as one entry, with a single alert.
            Click("TrackMoodButton");
            Assert.Equal("Success: Wellness Tracked", LastAlert);

            Choose("Wellness");
            Assert.Equal(new float[] { 0, 0, 0, 0, 0, 0, 8 }, HoursSleepBars());
            Click("AddButtonWellness");
            // Opening the form again on the same day loads that day's entry, moods included, whose
            // ids the test expects to be 1 and 3.
            var model = ((Views.TrackWellness)Screen).Model;
            Assert.Equal((8.0, 3.0, 4.0, true, 4.0), (model.HoursSleep, model.SleepQuality, model.EnergyLevel, model.AnyComplaint, model.MoodLevel));
            Assert.Equal(new[] { 1, 3 }, model.UserMoods.Select(x => x.MoodTypeId));
            Assert.Equal(8, Find<Slider>("HoursSleep").Value);
        }

        [Fact]
        public void WellnessChartByWeek()
        {
            AppFixture.LoggedInUser();
            Services.ApiHelper.Post("api/userwellness", new UserWellnessModel { Date = DateTime.Today.AddDays(-8), HoursSlept = 6, Moods = new MoodType[0] });
            Start(() => new App());
            Choose("Wellness");
            // The shown week runs from six days back to today, written as day/month/year.
            var week = DateTime.Today.AddDays(-6).ToString("dd/MM/yyyy") + " - " + DateTime.Today.ToString("dd/MM/yyyy");
            Assert.Equal(week, Find<Label>("Dates").Text);
            Assert.Equal(DateTime.Today.DayOfWeek.ToString().Substring(0, 3), Find<ChartView>("HoursSleepChart").Chart.Entries.Last().Label);

            Tap(Find<Label>("DatesLeft"));
            // Stepping back shows the week ending seven days ago, where the entry from eight days
            // back is the sixth bar.
            Assert.Equal(new float[] { 0, 0, 0, 0, 0, 6, 0 }, HoursSleepBars());
            Tap(Find<Label>("DatesRight"));
            Assert.Equal(week, Find<Label>("Dates").Text);
            // Back on the current week no day has an entry, so all seven bars are zero.
            Assert.Equal(new float[7], HoursSleepBars());
        }

        [Fact]
        public void ActivityTrackedAndListedByWeek()
        {
            AppFixture.LoggedInUser();
            Start(() => new App());
            Choose("Activities");
            Click("AddButtonActivity");

            Type("Duration", "45");
            // A duration alone is refused until an activity type is chosen.
            Click("TrackActivityButton");
            Assert.Equal("Error: Choose an activity type", LastAlert);

            var page = (Views.TrackActivity)Screen;
            Do(() => page.Model.ActivityType = page.Model.ActivityTypes.First(x => x.ActivityTypeDesc == "Cycling"));
            Do(() => Find<Slider>("Intensity").Value = 7);
            // Intensity 7 is described as Very Hard.
            Assert.Equal("Very Hard", Find<Label>("IntensityDescription").Text);
            Click("TrackActivityButton");
            Assert.Equal("Success: Activity Tracked", LastAlert);

            Choose("Activities");
            var activity = Find<ListView>("Activity").ItemsSource.Cast<UserActivityModel>().Single();
            Assert.Equal(("Cycling", DateTime.Today.ToString("dd/MM/yyyy"), "45 minutes", 7), (activity.ActivityTypeDesc, activity.DateString, activity.DurationString, activity.Intensity));

            // The previous week holds no activity; stepping forward returns to the one logged
            // today.
            Tap(Find<Label>("DatesLeft"));
            Assert.Empty(Find<ListView>("Activity").ItemsSource.Cast<object>());
            Tap(Find<Label>("DatesRight"));
            Assert.Single(Find<ListView>("Activity").ItemsSource.Cast<object>());
        }
    }
}
