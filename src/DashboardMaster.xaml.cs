/*
 * Creates the page with a new DashboardMasterViewModel as binding context, set before
 * InitializeComponent loads the compiled XAML.
 */
using BRADADEX.App.ViewModels.Menu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardMaster : ContentPage
    {
        public DashboardMaster()
        {
            BindingContext = new DashboardMasterViewModel();
            InitializeComponent();
        }
    }
}
