/*
 * Builds the fixed dashboard menu once, in the constructor: eight items, none of which sets
 * TargetType, so each keeps the default page type.
 */
using BRADADEX.App.Models;
using System.Collections.ObjectModel;

namespace BRADADEX.App.ViewModels.Menu
{
    /// <summary>
    /// The dashboard's menu. Dashboard acts on each item by its Id.
    /// </summary>
    public class DashboardMasterViewModel
    {
        public ObservableCollection<DashboardMenuItem> MenuItems { get; set; }

        public DashboardMasterViewModel()
        {
            // The ids are unique and follow list order, from 0 for Performances through 7 for
            // Logout.
            MenuItems = new ObservableCollection<DashboardMenuItem>
            {
                new DashboardMenuItem { Id = 0, Title = "Performances" },
                new DashboardMenuItem { Id = 1, Title = "My Progress" },
                new DashboardMenuItem { Id = 2, Title = "Wellness" },
                new DashboardMenuItem { Id = 3, Title = "Activities" },
                new DashboardMenuItem { Id = 4, Title = "Medical Conditions" },
                new DashboardMenuItem { Id = 5, Title = "Injuries" },
                new DashboardMenuItem { Id = 6, Title = "Your Details" },
                new DashboardMenuItem { Id = 7, Title = "Logout" }
            };
        }
    }
}
