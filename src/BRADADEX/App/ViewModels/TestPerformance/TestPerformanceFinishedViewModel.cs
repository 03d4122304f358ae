namespace BRADADEX.App.ViewModels.TestPerformance
{
    /// <summary>
    /// The result of a finished test. Only the first distance is shown.
    /// </summary>
    public class TestPerformanceFinishedViewModel
    {
        public string Distance1 { get; set; }

        public TestPerformanceFinishedViewModel(double distance1, double distance2, double distance3)
        {
            Distance1 = distance1.ToString("0.00") + " km";
        }
    }
}
