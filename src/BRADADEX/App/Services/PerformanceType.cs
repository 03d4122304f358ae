namespace BRADADEX.App.Services
{
    /// <summary>
    /// The performance tests, numbered as the server stores them.
    /// </summary>
    public enum PerformanceType
    {
        Walk = 1,
        Run,
        Bike,
        Swim,
        Row
    }
}
