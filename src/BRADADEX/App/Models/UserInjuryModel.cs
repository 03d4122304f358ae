/*
 * One injury record, posted by AddInjuryViewModel and listed by ViewInjuriesViewModel. A null
 * InjuryDate displays as Unknown; any other date displays as dd/MM/yyyy.
 */
using System;

namespace BRADADEX.App.Models
{
    public class UserInjuryModel
    {
        public int InjuryTypeId { get; set; }
        public string InjuryTypeDesc { get; set; }
        public string InjuryDesc { get; set; }
        public DateTime? InjuryDate { get; set; }
        public int ActivityTypeId { get; set; }
        public int PainLevel { get; set; }

        public string InjuryDateString => InjuryDate.HasValue ? InjuryDate.Value.ToString("dd/MM/yyyy") : "Unknown";
    }
}
