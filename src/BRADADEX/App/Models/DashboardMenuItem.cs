using System;
using BRADADEX.App.Views;

namespace BRADADEX.App.Models
{
    public class DashboardMenuItem
    {
        public int Id { get; set; }
        public string Title { get; set; }

        // Dashboard creates a page of this type for every item chosen, so it must have a
        // parameterless constructor.
        public Type TargetType { get; set; } = typeof(DashboardDetail);
    }
}
