/*
 * One performance result with its distance in kilometres. The description casts the id to
 * PerformanceType, so an id outside that enum prints as a plain number.
 */
using System;
using BRADADEX.App.Services;

namespace BRADADEX.App.Models
{
    public class UserPerformanceModel
    {
        public int PerformanceTypeId { get; set; }
        public DateTime Date { get; set; }
        public double Distance1 { get; set; }

        public string PerformanceTypeDesc => ((PerformanceType)PerformanceTypeId).ToString();
    }
}
