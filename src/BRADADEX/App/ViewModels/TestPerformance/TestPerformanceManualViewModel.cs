/*
 * Backs manual entry of a test result. The TestPerformanceViewModel passed in supplies the test's
 * type id, and SubmitTest posts one UserPerformanceModel with the chosen date and the distance
 * joined into kilometres. It answers only whether the server accepted the result.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using System;
using System.ComponentModel;

namespace BRADADEX.App.ViewModels.TestPerformance
{
    /// <summary>
    /// A test whose distance is entered by hand, as whole kilometres and metres.
    /// </summary>
    public class TestPerformanceManualViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Action<string, string> DisplayPrompt;

        /// <summary>
        /// Read for PerformanceTypeId only at submit time, so a change made to it after
        /// construction is still picked up.
        /// </summary>
        private readonly TestPerformanceViewModel testPerformance;
        private DateTime date;
        private int distance1Km;
        private int distance1M;

        public DateTime Date
        {
            get { return date; }
            set { date = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Date))); }
        }

        public int Distance1Km
        {
            get { return distance1Km; }
            set { distance1Km = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Distance1Km))); }
        }

        public int Distance1M
        {
            get { return distance1M; }
            set { distance1M = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Distance1M))); }
        }

        public DateTime MaxDate { get; set; }

        public TestPerformanceManualViewModel(TestPerformanceViewModel testPerformance)
        {
            this.testPerformance = testPerformance;
            // The field is set directly, so no PropertyChanged fires; Date and MaxDate both start
            // at today.
            MaxDate = date = DateTime.Today;
        }

        public bool SubmitTest()
        {
            // Joins the parts as km plus m/1000, so 5 km and 250 m gives 5.25. Metres of 1000 or
            // more simply add on, so 1 km and 1500 m gives 2.5.
            var result = ApiHelper.Post("api/userperformance",
                new UserPerformanceModel
                {
                    PerformanceTypeId = testPerformance.PerformanceTypeId,
                    Date = Date,
                    Distance1 = Distance1Km + Distance1M / 1000.0
                });

            return result.IsSuccessStatusCode;
        }
    }
}
