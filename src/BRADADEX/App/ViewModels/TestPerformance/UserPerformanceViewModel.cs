/*
 * Loads the week's performance tests into UserPerformances through the inherited LoadWeek on the
 * userperformance route; the list stays null until Load runs.
 */
using BRADADEX.App.Models;
using BRADADEX.App.ViewModels.Common;
using System.Collections.Generic;

namespace BRADADEX.App.ViewModels.TestPerformance
{
    public class UserPerformanceViewModel : LogViewModel
    {
        public List<UserPerformanceModel> UserPerformances { get; set; }

        public void Load()
        {
            UserPerformances = LoadWeek<UserPerformanceModel>("api/userperformance");
        }
    }
}
