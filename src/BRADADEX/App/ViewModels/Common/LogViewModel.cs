using BRADADEX.App.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BRADADEX.App.ViewModels.Common
{
    /// <summary>
    /// Base of the logs that are shown a week at a time: the seven days that end on DateTo.
    /// </summary>
    public class LogViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string dates;

        public DateTime DateTo { get; set; }

        public string Dates
        {
            get { return dates; }
            set { dates = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Dates))); }
        }

        /// <summary>
        /// The first load shows the week that ends today.
        /// </summary>
        public void SetDateTo()
        {
            if (DateTo == default(DateTime))
            {
                DateTo = DateTime.Today;
            }
        }

        public void SetDate()
        {
            Dates = DateTo.AddDays(-6).ToString("dd/MM/yyyy") + " - " + DateTo.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Fetches the records of the week that ends on DateTo and shows its dates.
        /// </summary>
        protected List<T> LoadWeek<T>(string path)
        {
            SetDateTo();

            var result = ApiHelper.Get(path, new Dictionary<string, string>() { { "dateTo", DateTo.ToShortDateString() } });

            SetDate();

            return JsonConvert.DeserializeObject<List<T>>(result);
        }
    }
}
