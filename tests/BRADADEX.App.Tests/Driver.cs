/*
 * Turns control names into user actions on the page the host now shows. Every step finds its
 * control by name and runs through Host.Run on the host's main thread, so the tests' reads and
 * writes follow the app's own order. Start clears the alert list first, so LastAlert belongs to
 * the app just shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADADEX.App.Models;
using BRADADEX.FormsHost;
using Xamarin.Forms;

namespace BRADADEX.App.Tests
{
    /// <summary>
    /// Drives the page on the host's screen as a user does, on the host's main thread.
    /// </summary>
    public static class Driver
    {
        private static Host Host => AppFixture.Host;

        public static Page Screen => Host.Screen;

        /// <summary>
        /// This is null when no alert has shown since the last Start.
        /// </summary>
        public static string LastAlert => Host.Alerts.LastOrDefault();

        public static void Start(Func<Application> createApp)
        {
            Host.Alerts.Clear();
            Host.Show(createApp);
        }

        public static T Find<T>(string name) where T : Element
        {
            return Host.Run(() => Screen.FindByName<T>(name));
        }

        public static void Do(Action action)
        {
            Host.Run(action);
        }

        public static void Type(string entry, string text)
        {
            Do(() => Find<Entry>(entry).Text = text);
        }

        public static void Click(string button)
        {
            Do(() => ((IButtonController)Find<Button>(button)).SendClicked());
        }

        public static void Pick(string picker, int index)
        {
            Do(() => Find<Picker>(picker).SelectedIndex = index);
        }

        public static void Tap(View view)
        {
            // Only the first tap recognizer on the view is fired.
            Do(() => view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view));
        }

        /// <summary>
        /// Chooses an item of the dashboard's menu that holds the page on screen.
        /// </summary>
        public static void Choose(string menuTitle)
        {
            Do(() =>
            {
                Element dashboard = Screen;
                // Walks up the parents of the page on screen; if no dashboard sits above it, the
                // walk reaches null and throws.
                while (!(dashboard is Views.Dashboard))
                {
                    dashboard = dashboard.Parent;
                }

                var menu = ((Views.DashboardMaster)((Views.Dashboard)dashboard).Master).ListView;
                // Single throws when no menu item, or more than one, carries the title.
                menu.SelectedItem = ((IEnumerable<DashboardMenuItem>)menu.ItemsSource).Single(x => x.Title == menuTitle);
            });
        }

        public static void MoveClock(TimeSpan time)
        {
            Host.MoveClock(time);
        }
    }
}
