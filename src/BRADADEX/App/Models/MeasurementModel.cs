/*
 * Pairs a measurement id with its description.
 */
namespace BRADADEX.App.Models
{
    public class MeasurementModel
    {
        public int MeasurementId { get; set; }
        public string MeasurementDesc { get; set; }
    }
}
