/*
 * A content page whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardDetail : ContentPage
    {
        public DashboardDetail()
        {
            // Builds the XAML-declared controls, so it must run before any of them are touched.
            InitializeComponent();
        }
    }
}
