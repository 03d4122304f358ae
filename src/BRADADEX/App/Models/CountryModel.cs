/*
 * Pairs a country's numeric id with its display name.
 */
namespace BRADADEX.App.Models
{
    public class CountryModel
    {
        public int CountryId { get; set; }
        public string CountryName { get; set; }
    }
}
