/*
 * One medical condition; search results are filtered by its MedicalConditionId.
 */
namespace BRADADEX.App.Models
{
    public class MedicalCondition
    {
        public int MedicalConditionId { get; set; }
        public string MedicalConditionDesc { get; set; }
    }
}
