/*
 * Checks view-model rules directly, without pages. It covers loading and validating user details,
 * mood toggling, naming and rounding, the weekly sleep chart, the log's week range, progress
 * statistics, and ApiHelper's query encoding and token. xUnit builds a new instance for each test,
 * so the constructor gives every test a fresh logged-in user and a started app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using BRADADEX.App.ViewModels.Common;
using BRADADEX.App.ViewModels.UserDetails;
using BRADADEX.App.ViewModels.Wellness;
using Newtonsoft.Json;
using Xunit;
using static BRADADEX.App.Tests.Driver;

namespace BRADADEX.App.Tests
{
    /// <summary>
    /// The rules that the jobs rest on, each for a user of its own, in the app's culture.
    /// </summary>
    [Collection("App")]
    public class RulesTests
    {
        /// <summary>
        /// This runs before every test, so data posted in one test never shows in another.
        /// </summary>
        public RulesTests()
        {
            AppFixture.LoggedInUser();
            Start(() => new App());
        }

        [Fact]
        public void UserDetailsLoadMapsTheSavedProfileAndDefaultsANewOne()
        {
            var fresh = new UserDetailsViewModel();
            fresh.Load();
            // A user with no saved details loads a birth date 25 years back, no gender or country,
            // and a secondary height of zero.
            Assert.Equal((DateTime.Today.AddYears(-25), null, null, 0), (fresh.DateOfBirth, fresh.Gender, fresh.Country, fresh.HeightSecondaryFigure));

            ApiHelper.Put("api/userdetails", new UserDetailsModel
            {
                DateOfBirth = new DateTime(1999, 4, 2), Gender = 'N', WeightMeasurement = 1, WeightPrimaryFigure = 11, WeightSecondaryFigure = 4,
                HeightMeasurement = 2, HeightPrimaryFigure = 178, SportId = 9, MainPosition = "Wing Back", CountryId = 12
            });
            // A new model loads the saved values; HeightSecondaryFigure, left out of the PUT,
            // loads as 0.
            var saved = new UserDetailsViewModel();
            saved.Load();
            Assert.Equal((new DateTime(1999, 4, 2), 'N', 1, 11, 4, 2, 178, 0, 9, "Wing Back", 12),
                (saved.DateOfBirth, saved.Gender.GenderId, saved.WeightMeasurement.MeasurementId, saved.WeightPrimaryFigure, saved.WeightSecondaryFigure,
                 saved.HeightMeasurement.MeasurementId, saved.HeightPrimaryFigure, saved.HeightSecondaryFigure, saved.Sport.SportId, saved.MainPosition, saved.Country.CountryId));
        }

        [Theory]
        [InlineData("Gender")]
        [InlineData("WeightMeasurement")]
        [InlineData("HeightMeasurement")]
        [InlineData("Sport")]
        [InlineData("Country")]
        [InlineData("WeightPrimaryFigure")]
        [InlineData("HeightPrimaryFigure")]
        public void UserDetailsSubmitRefusesAMissingValue(string missing)
        {
            var model = new UserDetailsViewModel();
            model.PropertyChanged += delegate { };
            model.Load();
            model.Gender = model.Genders[0];
            model.WeightMeasurement = model.WeightMeasurements[2];
            model.HeightMeasurement = model.HeightMeasurements[1];
            model.Sport = model.Sports[0];
            model.Country = model.Countries[0];
            model.WeightPrimaryFigure = 70;
            model.HeightPrimaryFigure = 175;
            // With every required value set, Submit passes, so the failure that follows comes from
            // the one value cleared.
            Assert.True(model.Submit());

            // Reflection clears the named property: figures become 0 and picker choices become
            // null, and either is refused.
            typeof(UserDetailsViewModel).GetProperty(missing).SetValue(model, missing.EndsWith("Figure") ? (object)0 : null);
            Assert.False(model.Submit());
        }

        [Fact]
        public void TrackWellnessTogglesMoodsNamesTheMoodAndRoundsHalvesToEven()
        {
            var model = new TrackWellnessViewModel();
            model.PropertyChanged += delegate { };
            model.UpdateUserMood("5");
            model.UpdateUserMood("2");
            // Choosing a mood a second time removes it, so 5 added then removed leaves only 2.
            model.UpdateUserMood("5");
            Assert.Equal(new[] { 2 }, model.UserMoods.Select(x => x.MoodTypeId));

            var words = new[] { 1, 2, 3, 4, 5 }.Select(level => { model.MoodLevel = level; model.SetMoodDescription(); return model.Mood; });
            Assert.Equal(new[] { "Bad", "Not Bad", "Good", "Very Good", "Great" }, words);
            model.MoodLevel = 2.4;
            model.SetMoodDescription();
            Assert.Equal("Great", model.Mood);

            // Saving rounds halves to even, so 7.5 hours becomes 8 and a quality of 2.5 becomes 2.
            model.HoursSleep = 7.5;
            model.SleepQuality = 2.5;
            Assert.True(model.Submit());
            var saved = JsonConvert.DeserializeObject<UserWellnessModel>(ApiHelper.Get("api/userwellness"));
            Assert.Equal((8, 2), (saved.HoursSlept, saved.SleepQuality));
        }

        [Fact]
        public void WellnessWeekShowsZeroForNoSleepAndMissingDays()
        {
            ApiHelper.Post("api/userwellness", new UserWellnessModel { Date = DateTime.Today.AddDays(-1), HoursSlept = 0, Moods = new MoodType[0] });
            // The chart ends today. Yesterday is index 5 and shows 0 for zero sleep; three days
            // back is index 3 and shows 5 hours, even though it was logged at hour 20. Days with
            // no entry also show 0.
            ApiHelper.Post("api/userwellness", new UserWellnessModel { Date = DateTime.Today.AddDays(-3).AddHours(20), HoursSlept = 5, Moods = new MoodType[0] });

            var week = new UserWellnessViewModel().Load().Single().Entries.ToList();

            Assert.Equal(new float[] { 0, 0, 0, 5, 0, 0, 0 }, week.Select(x => x.Value));
            // Bar labels are the first three letters of the day's English name.
            Assert.Equal(DateTime.Today.AddDays(-1).DayOfWeek.ToString().Substring(0, 3), week[5].Label);
        }

        [Fact]
        public void LogKeepsAChosenWeek()
        {
            // A chosen end day gives a seven-day range from six days before it up to that day,
            // both written as day/month/year.
            var log = new LogViewModel { DateTo = new DateTime(2026, 3, 10) };
            log.SetDateTo();
            log.SetDate();
            Assert.Equal("04/03/2026 - 10/03/2026", log.Dates);
        }

        [Fact]
        public void ProgressWithoutLastWeekSaysSoAndTestsAloneShowCharts()
        {
            // A single test thirty days back still gives three charts but no workload, so every
            // workload bar is zero and the comparison message replaces the percentage.
            ApiHelper.Post("api/userperformance", new UserPerformanceModel { PerformanceTypeId = 1, Date = DateTime.Today.AddDays(-30), Distance1 = 0.4 });
            var statistics = new UserStatisticsViewModel();

            var charts = statistics.LoadCharts();

            Assert.Equal(3, charts.Length);
            Assert.All(charts[0].Entries, x => Assert.Equal(0, x.Value));
            Assert.Equal("No workload last week to compare", statistics.PreviousRollingIndexPercentile);
        }

        [Fact]
        public void ApiHelperEncodesTheQueryAndSendsTheToken()
        {
            // The apostrophe and space in the search have to reach the server encoded for the one
            // match to come back.
            var found = JsonConvert.DeserializeObject<List<MedicalCondition>>(ApiHelper.Get("api/medicalcondition", new Dictionary<string, string> { { "search", "crohn's d" } }));
            Assert.Equal("Crohn's Disease", found.Single().MedicalConditionDesc);

            // Without the token the server answers 401 instead of saving.
            ApiHelper.AuthToken = null;
            Assert.Equal(401, (int)ApiHelper.Post("api/userperformance", new UserPerformanceModel { Distance1 = 1 }).StatusCode);
        }
    }
}
