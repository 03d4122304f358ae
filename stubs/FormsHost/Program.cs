// Stand-in for the phone platform's start: shows new App(), or with a distance in km new App(km),
// as the Android head does after a background GPS test, and runs on real time until the process ends.
using System.Globalization;
using System.Threading;

namespace BRADADEX.FormsHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = Host.Start(realTime: true);

            host.Show(() => args.Length > 0 ? new App.App(double.Parse(args[0], CultureInfo.InvariantCulture)) : new App.App());

            Thread.Sleep(Timeout.Infinite);
        }
    }
}
