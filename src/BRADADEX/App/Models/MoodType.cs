/*
 * Pairs a mood id with its description; UserWellnessModel holds several.
 */
namespace BRADADEX.App.Models
{
    public class MoodType
    {
        public int MoodTypeId { get; set; }
        public string MoodTypeDesc { get; set; }
    }
}
