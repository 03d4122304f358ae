// Stand-in for the app's server, which can't be had: a small ASP.NET Core minimal API that keeps the
// accounts and each user's records in memory for one process lifetime, as shared/API.md says. Codes
// are "mailed" by printing one line to standard output.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.AspNetCore.Http.Features;

namespace BRADADEX.Api
{
    public static class ApiServer
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds the server without starting it; it listens where --urls says.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();

            var lists = JsonSerializer.Deserialize<Lists>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "lists.json")));
            var users = new List<User>();
            var confirmCodes = new Dictionary<string, User>();
            var resetCodes = new Dictionary<string, User>();
            var tokens = new Dictionary<string, User>();
            var gate = new SemaphoreSlim(1);

            void Mail(Dictionary<string, User> codes, User user)
            {
                string code;
                do
                {
                    code = RandomNumberGenerator.GetInt32(1000000).ToString("D6");
                }
                while (confirmCodes.ContainsKey(code) || resetCodes.ContainsKey(code));

                codes[code] = user;
                Console.WriteLine($"Mail to {user.Account.Email}: your code is {code}");
            }

            User FindByEmail(string email)
            {
                return users.FirstOrDefault(x => string.Equals(x.Account.Email, email, StringComparison.OrdinalIgnoreCase));
            }

            // One request at a time: the store is plain lists.
            var api = app.MapGroup("api").AddEndpointFilter(async (context, next) =>
            {
                await gate.WaitAsync();
                try
                {
                    return await next(context);
                }
                finally
                {
                    gate.Release();
                }
            });

            api.MapPost("register", (Account account) =>
            {
                if (new[] { account.FirstName, account.Surname, account.Email, account.Password }.Any(string.IsNullOrWhiteSpace))
                {
                    return Refuse(400, "All fields are required");
                }

                if (FindByEmail(account.Email) != null)
                {
                    return Refuse(400, "Email already registered");
                }

                var user = new User { Account = account };
                users.Add(user);
                Mail(confirmCodes, user);
                return Results.Ok();
            });

            api.MapPost("authenticate", (CodeBody body) =>
            {
                if (body.Code == null || !confirmCodes.Remove(body.Code, out var user))
                {
                    return Refuse(400, "Incorrect Code");
                }

                user.Confirmed = true;
                return Results.Ok();
            });

            api.MapPost("login", (Account account) =>
            {
                var user = FindByEmail(account.Email);

                if (user == null || user.Account.Password != account.Password)
                {
                    return Refuse(401, "Incorrect email or password");
                }

                if (!user.Confirmed)
                {
                    return Results.Ok(new { IsLoggedIn = true, AuthToken = (string)null, LastLoginDate = (DateTime?)null });
                }

                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
                tokens[token] = user;

                var lastLoginDate = user.LastLoginDate;
                user.LastLoginDate = DateTime.Now;
                return Results.Ok(new { IsLoggedIn = true, AuthToken = token, LastLoginDate = lastLoginDate });
            });

            api.MapPost("sendresetpassword", (Account account) =>
            {
                var user = FindByEmail(account.Email);

                if (user == null)
                {
                    return Refuse(404, "Email not found");
                }

                Mail(resetCodes, user);
                return Results.Ok();
            });

            api.MapPost("resetpassword", (CodeBody body) =>
            {
                if (body.Code == null || !resetCodes.Remove(body.Code, out var user))
                {
                    return Refuse(400, "Incorrect Code");
                }

                user.Account = user.Account with { Password = body.NewPassword };
                return Results.Ok();
            });

            // Every other route answers only a token issued at login.
            var secured = api.MapGroup("").AddEndpointFilter(async (context, next) =>
            {
                var header = context.HttpContext.Request.Headers.Authorization.ToString();

                if (!header.StartsWith("Bearer ") || !tokens.TryGetValue(header.Substring("Bearer ".Length), out var user))
                {
                    return Refuse(401, "Unauthorized");
                }

                context.HttpContext.Items[nameof(User)] = user;
                return await next(context);
            });

            secured.MapGet("sport", () => lists.Sports);
            secured.MapGet("country", () => lists.Countries);
            secured.MapGet("activitytype", () => lists.ActivityTypes);
            secured.MapGet("injuryarea", () => lists.InjuryAreas);
            secured.MapGet("injurytype", () => lists.InjuryTypes);
            secured.MapGet("medicalcondition", (string search) =>
                lists.MedicalConditions.Where(x => x.MedicalConditionDesc.Contains(search ?? "", StringComparison.OrdinalIgnoreCase)));

            secured.MapGet("userdetails", (HttpContext context) => Caller(context).Details);

            secured.MapPut("userdetails", (HttpContext context, UserDetails details) =>
            {
                Caller(context).Details = details;
                return Results.Ok();
            });

            secured.MapGet("userwellness", (HttpContext context, string dateTo) =>
            {
                var wellness = Caller(context).Wellness;

                if (dateTo != null)
                {
                    return Results.Ok(InWeek(wellness, x => x.Date, dateTo));
                }

                var today = wellness.FirstOrDefault(x => x.Date.Date == DateTime.Today);
                return today == null ? Results.Ok() : Results.Ok(today);
            });

            secured.MapPost("userwellness", (HttpContext context, Wellness wellness) =>
            {
                Caller(context).Wellness.RemoveAll(x => x.Date.Date == wellness.Date.Date);
                Caller(context).Wellness.Add(wellness);
                return Results.Ok();
            });

            secured.MapGet("useractivity", (HttpContext context, string dateTo) => InWeek(Caller(context).Activities, x => x.Date, dateTo));

            secured.MapPost("useractivity", (HttpContext context, Activity activity) =>
            {
                var type = lists.ActivityTypes.FirstOrDefault(x => x.ActivityTypeId == activity.ActivityTypeId);

                if (type == null)
                {
                    return Refuse(400, "Choose an activity type");
                }

                if (activity.Minutes <= 0)
                {
                    return Refuse(400, "Enter the duration");
                }

                Caller(context).Activities.Add(activity with { ActivityTypeDesc = type.ActivityTypeDesc });
                return Results.Ok();
            });

            secured.MapGet("userinjury", (HttpContext context) => Caller(context).Injuries);

            secured.MapPost("userinjury", (HttpContext context, Injury injury) =>
            {
                var type = lists.InjuryTypes.FirstOrDefault(x => x.InjuryTypeId == injury.InjuryTypeId);

                if (type == null)
                {
                    return Refuse(400, "Choose an injury");
                }

                Caller(context).Injuries.Add(injury with { InjuryTypeDesc = type.InjuryTypeDesc });
                return Results.Ok();
            });

            secured.MapGet("usermedicalcondition", (HttpContext context) =>
                Caller(context).MedicalConditionIds.Select(id => lists.MedicalConditions.First(x => x.MedicalConditionId == id)));

            secured.MapPut("usermedicalcondition", (HttpContext context, List<MedicalCondition> conditions) =>
            {
                Caller(context).MedicalConditionIds = conditions
                    .Select(x => x.MedicalConditionId)
                    .Where(id => lists.MedicalConditions.Any(x => x.MedicalConditionId == id))
                    .ToList();
                return Results.Ok();
            });

            secured.MapGet("userperformance", (HttpContext context, string dateTo) =>
            {
                var performances = Caller(context).Performances.OrderBy(x => x.Date);
                return dateTo == null ? performances : InWeek(performances, x => x.Date, dateTo);
            });

            secured.MapPost("userperformance", (HttpContext context, Performance performance) =>
            {
                if (performance.Distance1 <= 0)
                {
                    return Refuse(400, "Enter the distance");
                }

                Caller(context).Performances.Add(performance);
                return Results.Ok();
            });

            return app;
        }

        private static User Caller(HttpContext context)
        {
            return (User)context.Items[nameof(User)];
        }

        /// <summary>
        /// The records of the seven days that end on dateTo (dd/MM/yyyy), both included.
        /// </summary>
        private static IEnumerable<T> InWeek<T>(IEnumerable<T> records, Func<T, DateTime> date, string dateTo)
        {
            var end = DateTime.ParseExact(dateTo, "dd/MM/yyyy", CultureInfo.InvariantCulture);

            return records.Where(x => date(x).Date >= end.AddDays(-6) && date(x).Date <= end).ToList();
        }

        private static IResult Refuse(int statusCode, string reasonPhrase)
        {
            return new Refusal(statusCode, reasonPhrase);
        }

        /// <summary>
        /// A refusal whose reason phrase the app shows as it is.
        /// </summary>
        private class Refusal(int statusCode, string reasonPhrase) : IResult
        {
            public Task ExecuteAsync(HttpContext context)
            {
                context.Response.StatusCode = statusCode;
                context.Features.Get<IHttpResponseFeature>().ReasonPhrase = reasonPhrase;
                return Task.CompletedTask;
            }
        }
    }
}
