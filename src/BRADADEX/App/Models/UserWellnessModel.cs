/*
 * One day's wellness entry: sleep, energy, mood level, a complaint flag, and a list of MoodType
 * items.
 */
using System;
using System.Collections.Generic;

namespace BRADADEX.App.Models
{
    public class UserWellnessModel
    {
        public DateTime Date { get; set; }
        public int HoursSlept { get; set; }
        public int SleepQuality { get; set; }
        public int EnergyLevel { get; set; }
        public bool AnyComplaint { get; set; }
        public int MoodLevel { get; set; }
        public IEnumerable<MoodType> Moods { get; set; }
    }
}
