// Stand-in for the phone platform, which can't be built here: the platform services that
// Xamarin.Forms asks for, one main thread with its queue, a clock for the timers, and the screen,
// which shows the page on top, prints it and every alert, and accepts each alert.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BRADADEX.App.ViewModels.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BRADADEX.FormsHost
{
    public class Host : IPlatformServices
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly List<(TimeSpan Due, TimeSpan Interval, Func<bool> Callback)> timers = new List<(TimeSpan, TimeSpan, Func<bool>)>();
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();
        private readonly bool realTime;
        private readonly Thread mainThread;
        private TimeSpan movedTime;

        public static Host Current { get; private set; }

        public Application App { get; private set; }

        /// <summary>
        /// The page on screen: the top of the app's navigation.
        /// </summary>
        public Page Screen { get; private set; }

        /// <summary>
        /// Every alert shown, as "title: message".
        /// </summary>
        public List<string> Alerts { get; } = new List<string>();

        /// <summary>
        /// The host's clock: real time, or only what MoveClock adds.
        /// </summary>
        public TimeSpan Now => realTime ? stopwatch.Elapsed : movedTime;

        private Host(bool realTime)
        {
            this.realTime = realTime;
            mainThread = new Thread(RunMainThread) { IsBackground = true, Name = "Main" };
        }

        /// <summary>
        /// Sets up the platform once for the process: its services, the GPS stand-in and the main
        /// thread.
        /// </summary>
        public static Host Start(bool realTime)
        {
            Current = new Host(realTime);
            Device.PlatformServices = Current;
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IPerformanceService, RoutePerformanceService>();
            MessagingCenter.Subscribe<Page, AlertArguments>(Current, Page.AlertSignalName, (page, alert) => Current.ShowAlert(alert));
            Current.mainThread.Start();
            return Current;
        }

        /// <summary>
        /// Creates the app on the main thread and shows its main page.
        /// </summary>
        public void Show(Func<Application> createApp)
        {
            Run(() => App = createApp());
        }

        /// <summary>
        /// Runs an action on the main thread with all that it posts there, then updates the screen.
        /// An exception on the way is thrown here.
        /// </summary>
        public void Run(Action action)
        {
            if (!IsInvokeRequired)
            {
                action();
                return;
            }

            var done = new TaskCompletionSource<bool>();
            queue.Add(() =>
            {
                try
                {
                    action();
                    RunPosted();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            done.Task.GetAwaiter().GetResult();
        }

        public T Run<T>(Func<T> function)
        {
            T result = default(T);
            Run(() => { result = function(); });
            return result;
        }

        /// <summary>
        /// Moves the clock on at once, running in order each timer that falls due.
        /// </summary>
        public void MoveClock(TimeSpan time)
        {
            Run(() =>
            {
                var end = movedTime + time;
                RunTimers(end);
                movedTime = end;
            });
        }

        private void RunMainThread()
        {
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext(this));

            while (true)
            {
                try
                {
                    if (queue.TryTake(out var action, realTime ? UntilNextTimer() : Timeout.InfiniteTimeSpan))
                    {
                        action();
                        UpdateScreen();
                    }
                    else
                    {
                        RunTimers(Now);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error: " + e);
                }
            }
        }

        private void RunPosted()
        {
            do
            {
                while (queue.TryTake(out var action))
                {
                    action();
                }
            }
            while (UpdateScreen());
        }

        private TimeSpan UntilNextTimer()
        {
            lock (timers)
            {
                if (!timers.Any())
                {
                    return Timeout.InfiniteTimeSpan;
                }

                var wait = timers.Min(x => x.Due) - Now;
                return wait > TimeSpan.Zero ? wait : TimeSpan.Zero;
            }
        }

        private void RunTimers(TimeSpan end)
        {
            while (true)
            {
                (TimeSpan Due, TimeSpan Interval, Func<bool> Callback) timer;
                lock (timers)
                {
                    var due = timers.Where(x => x.Due <= end).OrderBy(x => x.Due).ToList();
                    if (!due.Any())
                    {
                        return;
                    }

                    timer = due.First();
                    timers.Remove(timer);
                }

                if (!realTime)
                {
                    movedTime = timer.Due;
                }

                if (timer.Callback())
                {
                    lock (timers)
                    {
                        timers.Add((timer.Due + timer.Interval, timer.Interval, timer.Callback));
                    }
                }

                RunPosted();
            }
        }

        /// <summary>
        /// Follows the page on top, sends Appearing and Disappearing as a platform does, and
        /// answers whether the screen changed.
        /// </summary>
        private bool UpdateScreen()
        {
            Page page = App?.MainPage;
            EnablePlatform(page);

            // A platform draws a navigation's stack: its CurrentPage is left on the root when the
            // root pushes a page while it is being added.
            while (page is NavigationPage || page is FlyoutPage)
            {
                page = page is NavigationPage navigationPage ? navigationPage.Navigation.NavigationStack.Last() : ((FlyoutPage)page).Detail;
            }

            if (page == Screen)
            {
                return false;
            }

            Screen?.SendDisappearing();
            Screen = page;
            Console.WriteLine("Page: " + (string.IsNullOrEmpty(page?.Title) ? page?.GetType().Name : page.Title));
            page?.SendAppearing();
            return true;
        }

        /// <summary>
        /// A page holds its alerts until the platform is enabled on it.
        /// </summary>
        private static void EnablePlatform(Element element)
        {
            if (element is VisualElement visualElement)
            {
                visualElement.IsPlatformEnabled = true;
            }

            foreach (var child in element?.LogicalChildren ?? Enumerable.Empty<Element>())
            {
                EnablePlatform(child);
            }
        }

        private void ShowAlert(AlertArguments alert)
        {
            Alerts.Add(alert.Title + ": " + alert.Message);
            Console.WriteLine("Alert: " + alert.Title + ": " + alert.Message);
            alert.SetResult(true);
        }

        public bool IsInvokeRequired => Thread.CurrentThread != mainThread;

        public string RuntimePlatform => "FormsHost";

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            queue.Add(action);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (timers)
            {
                timers.Add((Now + interval, interval, callback));
            }
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 12;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                default:
                    return 14;
            }
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(new Size(100, 40));
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Ticker CreateTicker()
        {
            throw new NotSupportedException();
        }

        public string GetHash(string input)
        {
            throw new NotSupportedException();
        }

        public string GetMD5Hash(string input)
        {
            throw new NotSupportedException();
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException();
        }

        public void OpenUriAction(Uri uri)
        {
            throw new NotSupportedException();
        }

        public void QuitApplication()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Posts to the host's main thread, as the continuations of the app's awaits expect.
        /// </summary>
        private class MainThreadContext : SynchronizationContext
        {
            private readonly Host host;

            public MainThreadContext(Host host)
            {
                this.host = host;
            }

            public override void Post(SendOrPostCallback callback, object state)
            {
                host.BeginInvokeOnMainThread(() => callback(state));
            }
        }

        /// <summary>
        /// The platform's own styles, which the app does not use.
        /// </summary>
        private class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                return new ResourceDictionary();
            }
        }
    }
}
