/*
 * Backs a user-details form. Load fetches the saved details from api/userdetails, builds the fixed
 * gender and unit lists, fetches the sport and country lists, and seeds the selections from the
 * saved record. Load writes backing fields directly, so none of the values it sets raises
 * PropertyChanged, while later edits through the public setters do. Selections are new model
 * instances that carry the matched id rather than the list entries themselves. Submit checks the
 * required selections and, only if all are present, sends the current values back with a PUT and
 * reports whether the response was a success status.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;

namespace BRADADEX.App.ViewModels.UserDetails
{
    public class UserDetailsViewModel : INotifyPropertyChanged
    {
        public Action<string, string> DisplayPrompt;

        private DateTime dateOfBirth;
        private GenderModel gender;
        private int weightPrimaryFigure;
        private int weightSecondaryFigure;
        private MeasurementModel weightMeasurement;
        private int heightPrimaryFigure;
        private int heightSecondaryFigure;
        private MeasurementModel heightMeasurement;
        private SportModel sport;
        private string mainPosition;
        private CountryModel country;

        public event PropertyChangedEventHandler PropertyChanged;

        public DateTime DateOfBirth
        {
            get { return dateOfBirth; }
            // Every setter stores the value and then raises PropertyChanged with the property's
            // own name, so any assignment through the property is announced, including one that
            // leaves the value unchanged.
            set { dateOfBirth = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(DateOfBirth))); }
        }

        public GenderModel Gender
        {
            get { return gender; }
            set { gender = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(Gender))); }
        }

        public int WeightPrimaryFigure
        {
            get { return weightPrimaryFigure; }
            set { weightPrimaryFigure = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(WeightPrimaryFigure))); }
        }

        public int WeightSecondaryFigure
        {
            get { return weightSecondaryFigure; }
            set { weightSecondaryFigure = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(WeightSecondaryFigure))); }
        }

        public MeasurementModel WeightMeasurement
        {
            get { return weightMeasurement; }
            set { weightMeasurement = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(WeightMeasurement))); }
        }

        public int HeightPrimaryFigure
        {
            get { return heightPrimaryFigure; }
            set { heightPrimaryFigure = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(HeightPrimaryFigure))); }
        }

        public int HeightSecondaryFigure
        {
            get { return heightSecondaryFigure; }
            set { heightSecondaryFigure = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(HeightSecondaryFigure))); }
        }

        public MeasurementModel HeightMeasurement
        {
            get { return heightMeasurement; }
            set { heightMeasurement = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(HeightMeasurement))); }
        }

        public SportModel Sport
        {
            get { return sport; }
            set { sport = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(Sport))); }
        }

        public string MainPosition
        {
            get { return mainPosition; }
            set { mainPosition = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(MainPosition))); }
        }

        public CountryModel Country
        {
            get { return country; }
            set { country = value; PropertyChanged(this, new PropertyChangedEventArgs(nameof(Country))); }
        }

        /// <summary>
        /// MaxDate and the five option lists are plain auto-properties with no change notification;
        /// Load is what fills them.
        /// </summary>
        public DateTime MaxDate { get; set; }
        public List<GenderModel> Genders { get; set; }
        public List<MeasurementModel> WeightMeasurements { get; set; }
        public List<MeasurementModel> HeightMeasurements { get; set; }
        public List<SportModel> Sports { get; set; }
        public List<CountryModel> Countries { get; set; }

        public void Load()
        {
            // The saved record is requested first because its ids are matched below against the
            // option lists that are built or fetched afterwards.
            var result = ApiHelper.Get("api/userdetails");

            var userDetails = JsonConvert.DeserializeObject<UserDetailsModel>(result);

            // MaxDate is today's date, giving an upper bound for the date of birth.
            MaxDate = DateTime.Today;

            // An unset date (the DateTime default) is replaced by the date 25 years before today;
            // any real saved date is kept as it is.
            dateOfBirth = userDetails.DateOfBirth == default(DateTime) ? DateTime.Today.AddYears(-25) : userDetails.DateOfBirth;

            // Genders are fixed locally and keyed by a single character, the same form the saved
            // record's Gender is compared in.
            Genders = new List<GenderModel>
            {
                new GenderModel
                {
                    GenderId = 'M',
                    GenderDesc = "Male"
                },
                new GenderModel
                {
                    GenderId = 'F',
                    GenderDesc = "Female"
                },
                new GenderModel
                {
                    GenderId = 'N',
                    GenderDesc = "Non-binary"
                }
            };

            if (!string.IsNullOrEmpty(userDetails.Gender.ToString()))
            {
                // SingleOrDefault returns null when no option carries the saved character, which
                // leaves gender unset; a match is copied into a new instance, so the selection is
                // not the same object as the entry in Genders.
                var savedGender = Genders.SingleOrDefault(x => x.GenderId == userDetails.Gender);

                if (savedGender != null)
                {
                    gender = new GenderModel
                    {
                        GenderId = savedGender.GenderId,
                        GenderDesc = savedGender.GenderDesc
                    };
                }
            }

            // Weight and height units share ids 1 and 2 but mean different things: id 1 is Stone
            // in WeightMeasurements and Feet in HeightMeasurements, so an id is only meaningful
            // together with its own list.
            WeightMeasurements = new List<MeasurementModel>
            {
                new MeasurementModel
                {
                    MeasurementId = 1,
                    MeasurementDesc = "Stone"
                },
                new MeasurementModel
                {
                    MeasurementId = 2,
                    MeasurementDesc = "Pounds"
                },
                new MeasurementModel
                {
                    MeasurementId = 3,
                    MeasurementDesc = "Kilograms"
                }
            };

            // A saved unit of 0 means none was chosen; otherwise the selection is a new model
            // holding only the matched id, with MeasurementDesc left unset.
            if (userDetails.WeightMeasurement > 0)
            {
                weightMeasurement = new MeasurementModel
                {
                    MeasurementId = WeightMeasurements.SingleOrDefault(x => x.MeasurementId == userDetails.WeightMeasurement).MeasurementId
                };
            }

            // Figures are copied only when positive, so a saved 0 leaves the field at its current
            // value.
            if (userDetails.WeightPrimaryFigure > 0)
            {
                weightPrimaryFigure = userDetails.WeightPrimaryFigure;
            }

            // The secondary figure is nullable: null and 0 both count as absent, so only a
            // positive value is copied.
            if ((userDetails.WeightSecondaryFigure ?? 0) > 0)
            {
                weightSecondaryFigure = userDetails.WeightSecondaryFigure.Value;
            }

            HeightMeasurements = new List<MeasurementModel>
            {
                new MeasurementModel
                {
                    MeasurementId = 1,
                    MeasurementDesc = "Feet"
                },
                new MeasurementModel
                {
                    MeasurementId = 2,
                    MeasurementDesc = "Centimetres"
                }
            };

            if (userDetails.HeightMeasurement > 0)
            {
                heightMeasurement = new MeasurementModel
                {
                    MeasurementId = HeightMeasurements.SingleOrDefault(x => x.MeasurementId == userDetails.HeightMeasurement).MeasurementId
                };
            }

            if (userDetails.HeightPrimaryFigure > 0)
            {
                heightPrimaryFigure = userDetails.HeightPrimaryFigure;
            }

            if ((userDetails.HeightSecondaryFigure ?? 0) > 0)
            {
                heightSecondaryFigure = userDetails.HeightSecondaryFigure.Value;
            }

            // The sport list has to be fetched before the saved SportId can be matched against it;
            // the country list below follows the same order.
            var sportsResult = ApiHelper.Get("api/sport");

            Sports = JsonConvert.DeserializeObject<List<SportModel>>(sportsResult);

            if (userDetails.SportId > 0)
            {
                sport = new SportModel
                {
                    SportId = Sports.SingleOrDefault(x => x.SportId == userDetails.SportId).SportId
                };
            }

            var countryResult = ApiHelper.Get("api/country");

            Countries = JsonConvert.DeserializeObject<List<CountryModel>>(countryResult);

            if (userDetails.CountryId > 0)
            {
                country = new CountryModel
                {
                    CountryId = Countries.SingleOrDefault(x => x.CountryId == userDetails.CountryId).CountryId
                };
            }

            // A null or empty saved position leaves mainPosition as it was.
            if(!string.IsNullOrEmpty(userDetails.MainPosition))
            {
                mainPosition = userDetails.MainPosition;
            }
        }

        public bool Submit()
        {
            // Required fields are all five selections and both primary figures, with a primary
            // figure of 0 counting as missing. Date of birth, the secondary figures and
            // MainPosition are not checked, so a secondary figure of 0 is sent as is.
            if (Gender == null ||
                HeightMeasurement == null ||
                WeightMeasurement == null  ||
                Country == null ||
                Sport == null ||
                HeightPrimaryFigure == 0 ||
                WeightPrimaryFigure == 0)
            {
                // Nothing is sent when validation fails, so false from this branch means the form
                // is incomplete rather than that a request failed.
                return false;
            }

            // Only ids are sent for the selections, so the id-only copies made by Load are enough
            // for a later Submit.
            var result = ApiHelper.Put("api/userdetails",
                new UserDetailsModel
                {
                    DateOfBirth = DateOfBirth,
                    Gender = Gender.GenderId,
                    HeightMeasurement = HeightMeasurement.MeasurementId,
                    HeightPrimaryFigure = HeightPrimaryFigure,
                    HeightSecondaryFigure = HeightSecondaryFigure,
                    MainPosition = MainPosition,
                    SportId = Sport.SportId,
                    WeightMeasurement = WeightMeasurement.MeasurementId,
                    WeightPrimaryFigure = WeightPrimaryFigure,
                    WeightSecondaryFigure = WeightSecondaryFigure,
                    CountryId = Country.CountryId
                });

            // True only when the PUT response reports a success status code.
            return result.IsSuccessStatusCode;
        }
    }
}
