/*
 * An injury type whose InjuryAreaId is what FilterInjuryTypes matches on.
 */
namespace BRADADEX.App.Models
{
    public class InjuryTypeModel
    {
        public int InjuryTypeId { get; set; }
        public string InjuryTypeDesc { get; set; }
        public int InjuryAreaId { get; set; }
    }
}
