/*
 * One logged activity, posted by TrackActivityModel and listed a week at a time. Its date renders
 * day-first, and its duration renders as minutes.
 */
using System;

namespace BRADADEX.App.Models
{
    public class UserActivityModel
    {
        public int ActivityTypeId { get; set; }
        public string ActivityTypeDesc { get; set; }
        public DateTime Date { get; set; }
        public int Minutes { get; set; }
        public int Intensity { get; set; }

        public string DateString => Date.ToString("dd/MM/yyyy");
        public string DurationString => Minutes + " minutes";
    }
}
