// Stand-in for the app's server: the records it keeps, named as the app sends them.
namespace BRADADEX.Api
{
    public record Sport(int SportId, string SportDesc);
    public record Country(int CountryId, string CountryName);
    public record ActivityType(int ActivityTypeId, string ActivityTypeDesc);
    public record InjuryArea(int InjuryAreaId, string InjuryAreaDesc);
    public record InjuryType(int InjuryTypeId, string InjuryTypeDesc, int InjuryAreaId);
    public record MedicalCondition(int MedicalConditionId, string MedicalConditionDesc);

    public record Lists(List<Sport> Sports, List<Country> Countries, List<ActivityType> ActivityTypes,
        List<InjuryArea> InjuryAreas, List<InjuryType> InjuryTypes, List<MedicalCondition> MedicalConditions);

    public record Account(string FirstName, string Surname, string Email, string Password);
    public record CodeBody(string Code, string NewPassword);
    public record Mood(int MoodTypeId);

    public class UserDetails
    {
        public DateTime DateOfBirth { get; set; }
        public char Gender { get; set; }
        public int WeightMeasurement { get; set; }
        public int WeightPrimaryFigure { get; set; }
        public int? WeightSecondaryFigure { get; set; }
        public int HeightMeasurement { get; set; }
        public int HeightPrimaryFigure { get; set; }
        public int? HeightSecondaryFigure { get; set; }
        public int SportId { get; set; }
        public string MainPosition { get; set; }
        public int CountryId { get; set; }
    }

    public record Wellness(DateTime Date, int HoursSlept, int SleepQuality, int EnergyLevel, bool AnyComplaint, int MoodLevel, List<Mood> Moods);
    public record Activity(int ActivityTypeId, string ActivityTypeDesc, DateTime Date, int Minutes, int Intensity);
    public record Injury(int InjuryTypeId, string InjuryTypeDesc, string InjuryDesc, DateTime? InjuryDate, int ActivityTypeId, int PainLevel);
    public record Performance(int PerformanceTypeId, DateTime Date, double Distance1);

    public class User
    {
        public Account Account { get; set; }
        public bool Confirmed { get; set; }
        public DateTime? LastLoginDate { get; set; }
        public UserDetails Details { get; set; } = new UserDetails();
        public List<Wellness> Wellness { get; } = new List<Wellness>();
        public List<Activity> Activities { get; } = new List<Activity>();
        public List<Injury> Injuries { get; } = new List<Injury>();
        public List<int> MedicalConditionIds { get; set; } = new List<int>();
        public List<Performance> Performances { get; } = new List<Performance>();
    }
}
