/*
 * Covers the profile pages in three tests: details filled on a first login and later edited, an
 * injury added through area and type pickers, and medical conditions found by search, moved
 * between lists and saved. Each test checks the page flow, then reads back through the API what
 * the server stored.
 */
using System.Linq;
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;
using static BRADADEX.App.Tests.Driver;

namespace BRADADEX.App.Tests
{
    [Collection("App")]
    public class ProfileTests
    {
        [Fact]
        public void DetailsSavedOnFirstLoginThenEdited()
        {
            AppFixture.LoggedInUser();
            Start(() => new App());
            // Replaces the main page with the details page built with true, the first-login case
            // this test covers; its country picker starts on Ireland.
            Do(() => Application.Current.MainPage = new NavigationPage(new Views.UserDetailsPage(true)));
            Assert.Equal("Ireland", ((CountryModel)Find<Picker>("CountryPicker").SelectedItem)?.CountryName);

            // With no gender, measures, sport or figures chosen, submitting fails with the general
            // error alert.
            Click("Next");
            Assert.Equal("Error: Something went wrong", LastAlert);

            Pick("GenderPicker", 1);
            Pick("WeightMeasurementPicker", 2);
            Type("WeightPrimaryFigureEntry", "72");
            Pick("HeightMeasurementPicker", 1);
            Type("HeightPrimaryFigureEntry", "180");
            Pick("SportPicker", 5);
            Click("Next");
            Assert.IsType<Views.Injuries>(Screen);
            Tap(Find<Label>("Finish"));
            Assert.IsType<Views.AddMedicalConditions>(Screen);

            var saved = JsonConvert.DeserializeObject<UserDetailsModel>(ApiHelper.Get("api/userdetails"));
            // The expected ids run one above the picked indexes for weight, height and sport (2 to
            // 3, 1 to 2 and 5 to 6), gender index 1 gives 'F', and 107 comes from the untouched
            // country picker.
            Assert.Equal(('F', 3, 72, 2, 180, 6, 107), (saved.Gender, saved.WeightMeasurement, saved.WeightPrimaryFigure, saved.HeightMeasurement, saved.HeightPrimaryFigure, saved.SportId, saved.CountryId));

            Start(() => new App());
            Choose("Your Details");
            Assert.Equal("Female", ((GenderModel)Find<Picker>("GenderPicker").SelectedItem).GenderDesc);
            // Once details exist the button reads Update, and saving alerts success and goes to
            // the progress page rather than the injuries page.
            Assert.Equal("Update", Find<Button>("Next").Text);
            Type("WeightPrimaryFigureEntry", "70");
            Click("Next");
            Assert.Equal("Success: Details Changed", LastAlert);
            Assert.IsType<Views.ViewProgress>(Screen);
            Assert.Equal(70, JsonConvert.DeserializeObject<UserDetailsModel>(ApiHelper.Get("api/userdetails")).WeightPrimaryFigure);
        }
    
        [Fact]
        public void InjuryAddedAndListed()
        {
            AppFixture.LoggedInUser();
            Start(() => new App());
            Choose("Injuries");
            Assert.Empty(Find<ListView>("Injuries").ItemsSource.Cast<object>());

            Click("AddButtonInjury");
            // Area index 10 limits the type picker to the four types checked next.
            Pick("InjuryAreas", 10);
            Assert.Equal(new[] { "ACL Tear", "MCL Sprain", "Meniscus Tear", "Patellar Tendinopathy" },
                Find<Picker>("InjuryTypes").ItemsSource.Cast<InjuryTypeModel>().Select(x => x.InjuryTypeDesc));
            Pick("InjuryTypes", 0);
            Do(() => ((Views.Injuries)Screen).Model.InjuryDesc = "Landed badly");
            // A pain value of 6.4 comes back as 6 in the list below.
            Do(() => Find<Slider>("PainLevel").Value = 6.4);
            Click("AddInjury");
            Assert.Equal("Success: Injury Added", LastAlert);

            Choose("Injuries");
            var injury = Find<ListView>("Injuries").ItemsSource.Cast<UserInjuryModel>().Single();
            // No date was set for the injury, so its date reads Unknown.
            Assert.Equal(("ACL Tear", "Landed badly", "Unknown", 6), (injury.InjuryTypeDesc, injury.InjuryDesc, injury.InjuryDateString, injury.PainLevel));
        }

        [Fact]
        public void MedicalConditionsSearchedAddedRemovedAndSaved()
        {
            AppFixture.LoggedInUser();
            Start(() => new App());
            Choose("Medical Conditions");

            // Searching "ast" matches both conditions that contain it, in the order shown.
            Do(() => Find<SearchBar>("AutoSearch").Text = "ast");
            var found = Find<ListView>("MedicalCondition").ItemsSource.Cast<MedicalCondition>().ToList();
            Assert.Equal(new[] { "Asthma", "Exercise-Induced Asthma" }, found.Select(x => x.MedicalConditionDesc));

            // Selecting a result moves it to the added list; once both are moved, the results list
            // is empty.
            Do(() => Find<ListView>("MedicalCondition").SelectedItem = found[0]);
            Do(() => Find<ListView>("MedicalCondition").SelectedItem = found[1]);
            Assert.Empty(Find<ListView>("MedicalCondition").ItemsSource.Cast<object>());
            // Selecting an added item moves it out again, so only the second one stays and is
            // saved on Finish.
            Do(() => Find<ListView>("AddedMedicalConditions").SelectedItem = found[0]);
            Assert.Equal(new[] { found[1] }, Find<ListView>("AddedMedicalConditions").ItemsSource.Cast<MedicalCondition>());

            Click("Finish");
            Assert.IsType<Views.ViewProgress>(Screen);
            var saved = JsonConvert.DeserializeObject<MedicalCondition[]>(ApiHelper.Get("api/usermedicalcondition"));
            Assert.Equal("Exercise-Induced Asthma", saved.Single().MedicalConditionDesc);
        }
    }
}
