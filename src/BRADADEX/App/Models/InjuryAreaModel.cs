/*
 * Pairs an injury area's id with the description shown for it.
 */
namespace BRADADEX.App.Models
{
    public class InjuryAreaModel
    {
        public int InjuryAreaId { get; set; }
        public string InjuryAreaDesc { get; set; }
    }
}
