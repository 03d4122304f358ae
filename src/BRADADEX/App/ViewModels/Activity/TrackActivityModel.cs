/*
 * Backs the screen for logging an activity. It loads the activity types from the server, holds the
 * chosen type, date, minutes and intensity, and posts them together as one UserActivityModel. Each
 * settable property raises PropertyChanged so bound controls update. LoadActivityTypes must run
 * before ActivityTypes is used, because that list stays null until then. SetIntensityDescription
 * has to be called after Intensity changes, or the label keeps its previous text.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;

namespace BRADADEX.App.ViewModels.Activity
{
    public class TrackActivityModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Action<string, string> DisplayPrompt;

        private ActivityTypeModel activityType;
        private DateTime date;
        private int minutes;
        /// <summary>
        /// Kept as a double while editing, and rounded to a whole number only when posted.
        /// </summary>
        private double intensity;
        private string intensityDesc;

        public ActivityTypeModel ActivityType
        {
            get { return activityType; }
            set { activityType = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ActivityType))); }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Date))); }
        }

        public int Minutes
        {
            get { return minutes; }
            set { minutes = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Minutes))); }
        }

        public double Intensity
        {
            get { return intensity; }
            set { intensity = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Intensity))); }
        }

        public string IntensityDesc
        {
            get { return intensityDesc; }
            set { intensityDesc = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IntensityDesc))); }
        }

        public DateTime MaxDate { get; set; }

        public List<ActivityTypeModel> ActivityTypes { get; set; }

        public TrackActivityModel()
        {
            // Assigns the field directly, so no PropertyChanged is raised for the starting date;
            // Date and MaxDate both start at today.
            MaxDate = date = DateTime.Today;
        }

        public void LoadActivityTypes()
        {
            // Blocks until the server answers and replaces the whole list. ActivityTypes raises no
            // PropertyChanged, so a view bound to it beforehand is not told of the new list.
            ActivityTypes = JsonConvert.DeserializeObject<List<ActivityTypeModel>>(ApiHelper.Get("api/activitytype"));
        }

        /// <summary>
        /// With no type chosen, id 0 is sent and the server gives the reason.
        /// </summary>
        public HttpResponseMessage TrackActivity()
        {
            // Convert.ToInt32 rounds halves to even, so an intensity of 2.5 is sent as 2 and 3.5
            // as 4. The reply is returned unread, so the caller checks its status.
            return ApiHelper.Post("api/useractivity",
                new UserActivityModel
                {
                    ActivityTypeId = ActivityType?.ActivityTypeId ?? 0,
                    Date = Date,
                    Minutes = Minutes,
                    Intensity = Convert.ToInt32(Intensity)
                });
        }

        /// <summary>
        /// Only the whole values 1 to 10 match. Anything else leaves IntensityDesc unchanged.
        /// </summary>
        public void SetIntensityDescription()
        {
            // A switch on a double compares exactly: an intensity of 3.0 matches case 3, but 3.2
            // matches no case.
            switch (Intensity)
            {
                case 1:
                    IntensityDesc = "Very Light";
                    break;
                case 2:
                    IntensityDesc = "Light";
                    break;
                case 3:
                    IntensityDesc = "Moderate";
                    break;
                case 4:
                    IntensityDesc = "Somewhat Hard";
                    break;
                case 5:
                    IntensityDesc = "Hard";
                    break;
                case 6:
                    IntensityDesc = "Harder";
                    break;
                case 7:
                    IntensityDesc = "Very Hard";
                    break;
                case 8:
                    IntensityDesc = "Extremely Hard";
                    break;
                case 9:
                    IntensityDesc = "Near Maximum";
                    break;
                case 10:
                    IntensityDesc = "Maximum";
                    break;
            }
        }
    }
}
