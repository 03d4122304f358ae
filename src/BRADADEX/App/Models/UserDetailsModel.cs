/*
 * User profile data. Gender, SportId and CountryId hold ids of the kinds in GenderModel,
 * SportModel and CountryModel. Weight and height each pair a measurement id with a primary figure
 * and a nullable secondary figure.
 */
using System;

namespace BRADADEX.App.Models
{
    public class UserDetailsModel
    {
        public DateTime DateOfBirth { get; set; }
        public char Gender { get; set; }
        public int WeightMeasurement { get; set; }
        public int WeightPrimaryFigure { get; set; }
        public int? WeightSecondaryFigure { get; set; }
        public int HeightMeasurement { get; set; }
        public int HeightPrimaryFigure { get; set; }
        public int? HeightSecondaryFigure { get; set; }
        public int SportId { get; set; }
        public string MainPosition { get; set; }
        public int CountryId { get; set; }
    }
}
