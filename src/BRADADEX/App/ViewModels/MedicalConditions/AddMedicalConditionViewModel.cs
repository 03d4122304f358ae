/*
 * Lets the user build a list of medical conditions. The constructor loads the saved ones,
 * FindMedicalConditions searches the server, and AddMedicalCondition moves a result into the added
 * list. Changes stay local until Submit replaces the saved list with one PUT. Neither list raises
 * PropertyChanged, so a bound view is not told when its contents change.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BRADADEX.App.ViewModels.MedicalConditions
{
    public class AddMedicalConditionViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public Action DisplayUnsuccessfulPrompt;

        private string search;

        public string Search
        {
            get { return search; }
            set { search = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Search))); }
        }

        public List<MedicalCondition> MedicalConditionsSearch { get; set; }
        public List<MedicalCondition> AddedMedicalConditions { get; set; }

        public AddMedicalConditionViewModel()
        {
            MedicalConditionsSearch = new List<MedicalCondition>();
            AddedMedicalConditions = JsonConvert.DeserializeObject<List<MedicalCondition>>(ApiHelper.Get("api/usermedicalcondition"));
        }

        /// <summary>
        /// Conditions already added are left out of the results.
        /// </summary>
        public void FindMedicalConditions(string text)
        {
            // The search text is URL-encoded by ApiHelper, and each search replaces the previous
            // results.
            var result = ApiHelper.Get("api/medicalcondition", new Dictionary<string, string>() { { "search", text } });

            // Filters by id rather than by reference, so a condition already added never
            // reappears, even when the server returns it as a new object.
            MedicalConditionsSearch = JsonConvert.DeserializeObject<List<MedicalCondition>>(result)
                .Where(x => !AddedMedicalConditions.Any(y => y.MedicalConditionId == x.MedicalConditionId))
                .ToList();
        }

        public void AddMedicalCondition(MedicalCondition medicalCondition)
        {
            AddedMedicalConditions.Add(medicalCondition);
            // List.Remove matches by reference here, since MedicalCondition does not override
            // Equals, so only the very object taken from the search results is removed.
            MedicalConditionsSearch.Remove(medicalCondition);
        }

        public void DeleteMedicalCondition(MedicalCondition medicalCondition)
        {
            // A deleted condition is not put back into the current results; the next search can
            // show it again.
            AddedMedicalConditions.Remove(medicalCondition);
        }

        /// <summary>
        /// Saves the added list in place of the user's earlier one.
        /// </summary>
        public bool Submit()
        {
            return ApiHelper.Put("api/usermedicalcondition", AddedMedicalConditions).IsSuccessStatusCode;
        }
    }
}
