// Stand-in for the phone's GPS tracker: its fixes come from the route file named by the
// environment variable GPS_ROUTE, one "latitude,longitude" a line, one fix for each second of the
// host's clock after Start. With no file, no distance is covered.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BRADADEX.App.ViewModels.Interfaces;
using Xamarin.Essentials;

namespace BRADADEX.FormsHost
{
    public class RoutePerformanceService : IPerformanceService
    {
        private List<double[]> route = new List<double[]>();
        private TimeSpan started;
        private TimeSpan? stopped;

        public double Distance
        {
            get
            {
                var fixes = route.Take((int)((stopped ?? Host.Current.Now) - started).TotalSeconds).ToList();

                return fixes.Zip(fixes.Skip(1), (from, to) => Location.CalculateDistance(from[0], from[1], to[0], to[1], DistanceUnits.Kilometers)).Sum();
            }
        }

        public void Start(int performanceTypeId)
        {
            var path = Environment.GetEnvironmentVariable("GPS_ROUTE");

            route = string.IsNullOrEmpty(path)
                ? new List<double[]>()
                : File.ReadAllLines(path)
                    .Where(line => !string.IsNullOrWhiteSpace(line))
                    .Select(line => line.Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray())
                    .ToList();
            started = Host.Current.Now;
            stopped = null;
        }

        public void Stop()
        {
            stopped = Host.Current.Now;
        }
    }
}
