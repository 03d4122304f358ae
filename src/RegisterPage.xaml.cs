/*
 * Registration screen that binds to a RegisterViewModel; clicking the button submits the
 * registration, then shows the HTTP reason phrase in an alert on failure or opens AuthenticatePage
 * on success.
 */
using BRADADEX.App.ViewModels.Authorisation;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BRADADEX.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : ContentPage
    {
        public RegisterViewModel Model { get; set; }

        public RegisterPage()
        {
            // The binding context is set before InitializeComponent, so the XAML bindings attach
            // to this view model.
            BindingContext = Model = new RegisterViewModel();
            // Lets the view model report failures itself through a page alert.
            Model.DisplayRegistrationFailedPrompt = (message) => { DisplayAlert("Error", message, "OK"); };
            InitializeComponent();
        }

        void RegisterButton_Clicked(object sender, System.EventArgs e)
        {
            // This call blocks until the HTTP response arrives.
            HttpResponseMessage response = Model.RegisterUser();

            if (!response.IsSuccessStatusCode)
            {
                Model.DisplayRegistrationFailedPrompt(response.ReasonPhrase);
                return;
            }
            else
                Navigation.PushAsync(new AuthenticatePage());
        }
    }
}
