/*
 * Builds a seven-day bar chart of hours slept. Load calls SetDateTo, then fetches wellness records
 * from the api/userwellness endpoint up to DateTo and deserializes them. It maps each of the seven
 * days ending on DateTo to one bar, using zero for days without data. It calls SetDate once the
 * entries are built.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using Microcharts;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using BRADADEX.App.ViewModels.Common;

namespace BRADADEX.App.ViewModels.Wellness
{
    public class UserWellnessViewModel : LogViewModel
    {
        public ObservableCollection<UserWellnessDisplayModel> UserWellnesses { get; set; }

        public UserWellnessViewModel() : base() { }

        public Chart[] Load()
        {
            SetDateTo();

            // ToShortDateString formats the date with the current culture, so the query value
            // follows the device's date format.
            string result = ApiHelper.Get("api/userwellness", new Dictionary<string, string>() { { "dateTo", DateTo.ToShortDateString() } });

            List<UserWellnessModel> userWellnesses = JsonConvert.DeserializeObject<List<UserWellnessModel>>(result);

            List<ChartEntry> entries = new List<ChartEntry>();

            for (int i = 0; i < 7; i++)
            {
                // Offsets run from -6 to 0, so i=0 is six days before DateTo and i=6 is DateTo
                // itself, ordering bars oldest to newest.
                DateTime dateToCompare = DateTo.AddDays(-6 + i);
                // Only records with positive hours count; if several match one day, the first in
                // the response is used.
                UserWellnessModel uwModel = userWellnesses.FirstOrDefault(x => x.Date.Date == dateToCompare && x.HoursSlept > 0);
                if (uwModel == null)
                {
                    // The zero placeholder keeps a bar for every day, so the chart always has
                    // seven entries.
                    uwModel = new UserWellnessModel { HoursSlept = 0, Date = DateTo.AddDays(-6 + i) };
                }

                // Label takes the first three letters of the DayOfWeek enum name, e.g. Saturday
                // becomes Sat, independent of culture.
                entries.Add(new ChartEntry(uwModel.HoursSlept)
                {
                    Label = uwModel.Date.DayOfWeek.ToString().Substring(0, 3),
                    ValueLabel = uwModel.HoursSlept.ToString(),
                    Color = SKColor.Parse("#bf0606")
                });
            }
            
            SetDate();

            return new Chart[]
            {
                new BarChart()
                {
                    Entries = entries,
                    LabelOrientation = Orientation.Vertical,
                    LabelTextSize = 30,
                    LabelColor = SKColor.Parse("#000000"),
                    ValueLabelOrientation = Orientation.Vertical,
                    IsAnimated = false,
                    AnimationDuration = TimeSpan.FromMilliseconds(0),
                    AnimationProgress = 0
                }
            };
        }

        public class UserWellnessDisplayModel
        {
            public string HoursSlept { get; set; }
            public string Date { get; set; }
        }
    }
}
