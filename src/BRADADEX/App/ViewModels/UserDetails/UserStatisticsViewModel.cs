/*
 * Builds the three bar charts of the progress page from recent activities and the user's
 * performance tests. It also sets a sentence comparing this week's workload with last week's.
 * Activities come from two UserActivityViewModel loads, one ending today and one a week earlier.
 * Setting the sentence raises PropertyChanged, so a bound label shows it.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using BRADADEX.App.ViewModels.Activity;
using Microcharts;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BRADADEX.App.ViewModels.UserDetails
{
    /// <summary>
    /// The progress page's charts: this week's workload, and the speed and capacity of the last
    /// five performance tests.
    /// </summary>
    public class UserStatisticsViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string previousRollingIndexPercentile;

        public string PreviousRollingIndexPercentile
        {
            get { return previousRollingIndexPercentile; }
            // Raises PropertyChanged on every set, even when the text is unchanged.
            set { previousRollingIndexPercentile = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PreviousRollingIndexPercentile))); }
        }

        /// <summary>
        /// Answers no charts when there is no activity in the last 7 days and no test at all.
        /// </summary>
        public Chart[] LoadCharts()
        {
            var thisWeek = GetActivities(DateTime.Today);
            var lastWeek = GetActivities(DateTime.Today.AddDays(-7));
            var performances = JsonConvert.DeserializeObject<List<UserPerformanceModel>>(ApiHelper.Get("api/userperformance"));

            // This return leaves PreviousRollingIndexPercentile as it was, so an earlier sentence
            // stays bound.
            if (!thisWeek.Any() && !performances.Any())
            {
                return new Chart[0];
            }

            // Workload is the minutes of each activity times its intensity.
            var thisWeekWorkload = thisWeek.Sum(x => x.Minutes * x.Intensity);
            var lastWeekWorkload = lastWeek.Sum(x => x.Minutes * x.Intensity);

            // For example, 300 this week against 400 last week gives 300 × 100.0 / 400 = 75, shown
            // as 75%. The zero check keeps an infinite or undefined percentage out of the text.
            PreviousRollingIndexPercentile = lastWeekWorkload == 0
                ? "No workload last week to compare"
                : "This week's workload is " + Math.Round(thisWeekWorkload * 100.0 / lastWeekWorkload) + "% of last week's";

            // Range(-6, 7) yields -6 to 0, so the bars run from six days ago to today, oldest
            // first. Each bar sums that day's minutes times intensity, so a day without activity
            // gets a zero bar, labelled with the first three letters of its day name, such as Mon.
            var workload = Enumerable.Range(-6, 7)
                .Select(i => DateTime.Today.AddDays(i))
                .Select(day => CreateEntry(thisWeek.Where(x => x.Date.Date == day).Sum(x => x.Minutes * x.Intensity), day.DayOfWeek.ToString().Substring(0, 3)));

            // Keeps the last five tests in the order the API returned them: with 8 tests, Skip(3)
            // leaves the 4th to 8th; with 3 tests, Skip(0) keeps all.
            var lastTests = performances.Skip(Math.Max(0, performances.Count - 5)).ToList();

            // A test lasts 4 minutes, so its speed in km/h is its distance times 15.
            return new Chart[]
            {
                CreateChart(workload),
                CreateChart(lastTests.Select(x => CreateEntry(x.Distance1 * 15, x.Date.ToString("dd/MM")))),
                CreateChart(lastTests.Select(x => CreateEntry(x.Distance1, x.Date.ToString("dd/MM"))))
            };
        }

        /// <summary>
        /// DateTo must be set before Load, which fills UserActivities.
        /// </summary>
        private static List<UserActivityModel> GetActivities(DateTime dateTo)
        {
            var activities = new UserActivityViewModel { DateTo = dateTo };
            activities.Load();

            return activities.UserActivities;
        }

        /// <summary>
        /// The bar height is the value as a float, and its label shows at most two decimals, so
        /// 12.345 reads 12.35.
        /// </summary>
        private static ChartEntry CreateEntry(double value, string label)
        {
            return new ChartEntry((float)value)
            {
                Label = label,
                ValueLabel = value.ToString("0.##"),
                Color = SKColor.Parse("#bf0606")
            };
        }

        /// <summary>
        /// ToList evaluates the deferred Select queries once, here, and animation is switched off.
        /// </summary>
        private static Chart CreateChart(IEnumerable<ChartEntry> entries)
        {
            return new BarChart()
            {
                Entries = entries.ToList(),
                LabelOrientation = Orientation.Vertical,
                LabelTextSize = 30,
                LabelColor = SKColor.Parse("#000000"),
                ValueLabelOrientation = Orientation.Vertical,
                IsAnimated = false,
                AnimationDuration = TimeSpan.FromMilliseconds(0),
                AnimationProgress = 0
            };
        }
    }
}
