/*
 * Lists the user's activities for the week ending on DateTo. Each call to Load fetches afresh
 * through LogViewModel.LoadWeek.
 */
using BRADADEX.App.Models;
using BRADADEX.App.ViewModels.Common;
using System.Collections.Generic;

namespace BRADADEX.App.ViewModels.Activity
{
    public class UserActivityViewModel : LogViewModel
    {
        public List<UserActivityModel> UserActivities { get; set; }

        public void Load()
        {
            UserActivities = LoadWeek<UserActivityModel>("api/useractivity");
        }
    }
}
