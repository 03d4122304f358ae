/*
 * Backs the add-injury screen. The constructor fetches activity types, injury areas and injury
 * types, blocking on each request. It keeps the full list of injury types, so FilterInjuryTypes
 * can narrow InjuryTypes to one area without another request. Submit posts the chosen injury,
 * activity, date, description and pain level together as a UserInjuryModel. Each settable property
 * raises PropertyChanged for bound controls.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;

namespace BRADADEX.App.ViewModels.Injuries
{
    public class AddInjuryViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Action<string, string> DisplayPrompt;

        /// <summary>
        /// The full list loaded in the constructor. Every filter starts from it, so choosing a
        /// second area never works on an already narrowed list.
        /// </summary>
        private readonly List<InjuryTypeModel> allInjuryTypes;

        private InjuryAreaModel injuryArea;
        private InjuryTypeModel injury;
        private ActivityTypeModel activityType;
        private DateTime? injuryDate;
        private string injuryDesc;
        private double painLevel;

        public InjuryAreaModel InjuryArea
        {
            get { return injuryArea; }
            set { injuryArea = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InjuryArea))); }
        }

        public InjuryTypeModel Injury
        {
            get { return injury; }
            set { injury = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Injury))); }
        }

        public ActivityTypeModel ActivityType
        {
            get { return activityType; }
            set { activityType = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ActivityType))); }
        }

        /// <summary>
        /// Null while the date of the injury is not known.
        /// </summary>
        public DateTime? InjuryDate
        {
            get { return injuryDate; }
            set { injuryDate = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InjuryDate))); }
        }

        public string InjuryDesc
        {
            get { return injuryDesc; }
            set { injuryDesc = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InjuryDesc))); }
        }

        /// <summary>
        /// Kept as a double while editing. Submit rounds halves to even, so 4.5 is sent as 4 and
        /// 5.5 as 6.
        /// </summary>
        public double PainLevel
        {
            get { return painLevel; }
            set { painLevel = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PainLevel))); }
        }

        public DateTime MaxDate { get; set; }
        public List<ActivityTypeModel> ActivityTypes { get; set; }
        public List<InjuryAreaModel> InjuryAreas { get; set; }
        public List<InjuryTypeModel> InjuryTypes { get; set; }

        public AddInjuryViewModel()
        {
            MaxDate = DateTime.Today;
            ActivityTypes = JsonConvert.DeserializeObject<List<ActivityTypeModel>>(ApiHelper.Get("api/activitytype"));
            InjuryAreas = JsonConvert.DeserializeObject<List<InjuryAreaModel>>(ApiHelper.Get("api/injuryarea"));
            // Both start as the same list instance; FilterInjuryTypes later gives InjuryTypes a
            // new list and leaves this one whole.
            InjuryTypes = allInjuryTypes = JsonConvert.DeserializeObject<List<InjuryTypeModel>>(ApiHelper.Get("api/injurytype"));
        }

        /// <summary>
        /// Keeps only the injury types of one area.
        /// </summary>
        public void FilterInjuryTypes(int injuryAreaId)
        {
            // An area with no types gives an empty list. InjuryTypes raises no PropertyChanged, so
            // a bound view is not told of the new list.
            InjuryTypes = allInjuryTypes.Where(x => x.InjuryAreaId == injuryAreaId).ToList();
        }

        /// <summary>
        /// With no injury or activity chosen, id 0 is sent and the server gives the reason.
        /// </summary>
        public HttpResponseMessage Submit()
        {
            // InjuryDate is passed as it stands, so an unknown date goes to the server as null.
            return ApiHelper.Post("api/userinjury",
                new UserInjuryModel
                {
                    InjuryTypeId = Injury?.InjuryTypeId ?? 0,
                    InjuryDesc = InjuryDesc,
                    InjuryDate = InjuryDate,
                    ActivityTypeId = ActivityType?.ActivityTypeId ?? 0,
                    PainLevel = Convert.ToInt32(PainLevel)
                });
        }
    }
}
