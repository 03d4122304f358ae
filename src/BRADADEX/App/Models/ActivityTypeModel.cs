/*
 * Pairs an activity type's id with its description, deserialized from JSON.
 */
namespace BRADADEX.App.Models
{
    public class ActivityTypeModel
    {
        public int ActivityTypeId { get; set; }
        public string ActivityTypeDesc { get; set; }
    }
}
