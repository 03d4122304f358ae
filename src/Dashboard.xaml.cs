/*
 * The menu page and the detail pane together form the app shell, and the shell opens on a progress
 * page wrapped in a NavigationPage. Selecting a menu item maps its Id to an action. Most Ids push
 * a page onto the detail's navigation stack. Id 1 replaces the detail with a new stack, and Id 7
 * logs out by replacing the application's main page.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dashboard : MasterDetailPage
    {
        public Dashboard()
        {
            InitializeComponent();

            MasterPage.ListView.ItemSelected += ListView_ItemSelected;
            Detail = new NavigationPage(new ViewProgress());
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as DashboardMenuItem;
            // Clearing the selection at the end of this handler raises ItemSelected again with a
            // null item, and this check ignores that second event.
            if (item == null)
                return;

            // The page is built through TargetType's parameterless constructor, and the cast
            // throws if that type is not a Page. Only the default case navigates to it.
            var page = (Page)Activator.CreateInstance(item.TargetType);
            page.Title = item.Title;

            switch (item.Id)
            {
                case 0:
                    Detail.Navigation.PushAsync(new TestPerformanceList());
                    break;
                case 1:
                    Detail = new NavigationPage(new ViewProgress());
                    break;
                case 2:
                    Detail.Navigation.PushAsync(new ViewWellness());
                    break;
                case 3:
                    Detail.Navigation.PushAsync(new ViewActitivites());
                    break;
                case 4:
                    Detail.Navigation.PushAsync(new AddMedicalConditions());
                    break;
                case 5:
                    Detail.Navigation.PushAsync(new ViewInjuries());
                    break;
                case 6:
                    Detail.Navigation.PushAsync(new UserDetailsPage(false));
                    break;
                // Logout
                case 7:
                    // The token is cleared before the login page replaces the whole shell.
                    ApiHelper.AuthToken = null;
                    // The following assignment will bubble upto the App class and make the next page LoginPage
                    Application.Current.MainPage = new NavigationPage(new LoginPage());
                    break;
                default:
                    Detail.Navigation.PushAsync(page);
                    break;
            }

            // Closes the menu drawer so the detail is visible.
            IsPresented = false;

            // Resetting the selection lets the same item be chosen again.
            MasterPage.ListView.SelectedItem = null;
        }
    }
}
