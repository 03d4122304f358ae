/*
 * Backs a daily wellness form holding numeric readings for sleep, energy and mood, a complaint
 * flag, a date and a set of chosen moods. The constructor builds the fixed list of six mood types,
 * defaults the date to today and tries to prefill from api/userwellness, writing backing fields
 * directly so no PropertyChanged is raised for them. UpdateUserMood toggles mood ids in UserMoods,
 * SetMoodDescription turns the mood level into a word, and Submit posts the values with the double
 * readings rounded to integers.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace BRADADEX.App.ViewModels.Wellness
{
    public class TrackWellnessViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Action DisplaySuccessPrompt;

        private double hoursSleep;
        private double sleepQuality;
        private double energyLevel;
        private bool anyComplaint;
        private double moodLevel;
        private string mood;
        private DateTime date;

        public double HoursSleep
        {
            get { return hoursSleep; }
            // Like every setter here, this stores the value and then raises PropertyChanged for
            // its own property name.
            set { hoursSleep = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(HoursSleep))); }
        }

        public double SleepQuality
        {
            get { return sleepQuality; }
            set { sleepQuality = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(SleepQuality))); }
        }

        public double EnergyLevel
        {
            get { return energyLevel; }
            set { energyLevel = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(EnergyLevel))); }
        }

        public bool AnyComplaint
        {
            get { return anyComplaint; }
            set { anyComplaint = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(AnyComplaint))); }
        }

        public double MoodLevel
        {
            get { return moodLevel; }
            set { moodLevel = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(MoodLevel))); }
        }

        public string Mood
        {
            get { return mood; }
            set { mood = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(Mood))); }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(Date))); }
        }
        
        public DateTime MaxDate { get; set; }

        public ObservableCollection<MoodType> UserMoods { get; set; }
        public ObservableCollection<MoodType> MoodTypes { get; set; }

        public TrackWellnessViewModel()
        {
            UserMoods = new ObservableCollection<MoodType>();
            MoodTypes = new ObservableCollection<MoodType>()
            {
                new MoodType()
                {
                    MoodTypeId = 1,
                    MoodTypeDesc = "Calm"
                },
                new MoodType()
                {
                    MoodTypeId = 2,
                    MoodTypeDesc = "Grateful"
                },
                new MoodType()
                {
                    MoodTypeId = 3,
                    MoodTypeDesc = "Excited"
                },
                new MoodType()
                {
                    MoodTypeId = 4,
                    MoodTypeDesc = "In Control"
                },
                new MoodType()
                {
                    MoodTypeId = 5,
                    MoodTypeDesc = "Stressed"
                },
                new MoodType()
                {
                    MoodTypeId = 6,
                    MoodTypeDesc = "Worried"
                }
            };
            // MaxDate and the selected date both start as today; a saved record may then move
            // date, but MaxDate stays today.
            MaxDate = date = DateTime.Today;

            // Any failure in the request or in parsing is swallowed and the form keeps its
            // defaults; fields assigned before the failure keep their loaded values.
            try
            {
                var result = ApiHelper.Get("api/userwellness");

                var userWellness = JsonConvert.DeserializeObject<UserWellnessModel>(result);

                // A null result leaves every default in place.
                if (null != userWellness)
                {
                    hoursSleep = userWellness.HoursSlept;
                    sleepQuality = userWellness.SleepQuality;
                    energyLevel = userWellness.EnergyLevel;
                    anyComplaint = userWellness.AnyComplaint;
                    moodLevel = userWellness.MoodLevel;
                    date = userWellness.Date;
                    // UserMoods is replaced by a new collection rather than filled in place, and
                    // the property itself raises no change notification.
                    UserMoods = new ObservableCollection<MoodType>(userWellness.Moods);
                }
            }
            catch (Exception)
            {
            }
        }

        public bool Submit()
        {
            // Convert.ToInt32 rounds each double to the nearest integer with ties going to even:
            // 7.6 sends 8, 2.5 sends 2 and 3.5 sends 4.
            var result = ApiHelper.Post("api/userwellness",
                new UserWellnessModel
                {
                    AnyComplaint = AnyComplaint,
                    EnergyLevel = Convert.ToInt32(EnergyLevel),
                    MoodLevel = Convert.ToInt32(MoodLevel),
                    Moods = UserMoods,
                    HoursSlept = Convert.ToInt32(HoursSleep),
                    SleepQuality = Convert.ToInt32(SleepQuality),
                    Date = date
                });

            return result.IsSuccessStatusCode;
        }

        public void UpdateUserMood(string moodType)
        {
            // Convert.ToInt32 turns a null string into 0 and throws FormatException for text that
            // is not a whole number.
            var moodTypeId = Convert.ToInt32(moodType);

            // Toggle: an id already present is removed, otherwise it is added, so calling with "3"
            // twice adds and then removes mood 3. Added entries carry only the id, and
            // SingleOrDefault throws if the loaded moods hold the same id twice.
            var mood = UserMoods.SingleOrDefault(x => x.MoodTypeId == moodTypeId);
            if(mood != null)
            {
                UserMoods.Remove(mood);
            }
            else
            {
                UserMoods.Add(new MoodType
                {
                    MoodTypeId = moodTypeId
                });
            }
        }

        /// <summary>
        /// Mood is not updated by the MoodLevel setter; it changes only when this method is called.
        /// </summary>
        public void SetMoodDescription()
        {
            // MoodLevel is a double, so only the exact whole values 1 to 5 match; values such as
            // 0, 2.4 or 6 match no case and leave Mood unchanged.
            switch (MoodLevel)
            {
                case 1:
                    Mood = "Bad";
                    break;
                case 2:
                    Mood = "Not Bad";
                    break;
                case 3:
                    Mood = "Good";
                    break;
                case 4:
                    Mood = "Very Good";
                    break;
                case 5:
                    Mood = "Great";
                    break;
            }
        }
    }
}
