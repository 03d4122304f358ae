/*
 * Pairs a sport id with its description.
 */
namespace BRADADEX.App.Models
{
    public class SportModel
    {
        public int SportId { get; set; }
        public string SportDesc { get; set; }
    }
}
