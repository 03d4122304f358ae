namespace BRADADEX.App.ViewModels.Interfaces
{
    /// <summary>
    /// The platform's GPS tracker for a performance test, fetched through DependencyService.
    /// </summary>
    public interface IPerformanceService
    {
        void Start(int performanceTypeId);

        /// <summary>
        /// Kilometres covered since Start.
        /// </summary>
        double Distance { get; }

        void Stop();
    }
}
