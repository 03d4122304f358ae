using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BRADADEX.Api;
using BRADADEX.App.Services;
using BRADADEX.FormsHost;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace BRADADEX.App.Tests
{
    /// <summary>
    /// One server on a free port of 127.0.0.1 and one platform host, with a clock that the tests
    /// move, for the whole run.
    /// </summary>
    public class AppFixture : IDisposable
    {
        private static int users;

        public AppFixture()
        {
            Console.SetOut(Output);
            Server = ApiServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
            Server.StartAsync().Wait();
            ApiHelper.BaseAddress = Server.Urls.First() + "/";
            Host = Host.Start(realTime: false);
        }

        public static Host Host { get; private set; }

        public WebApplication Server { get; }

        /// <summary>
        /// All that the server and the host print.
        /// </summary>
        public static CapturedOutput Output { get; } = new CapturedOutput();

        public void Dispose()
        {
            Server.StopAsync().Wait();
        }

        public static string NewEmail()
        {
            return "athlete" + System.Threading.Interlocked.Increment(ref users) + "@example.ie";
        }

        /// <summary>
        /// The last code that the server mailed to this address.
        /// </summary>
        public static string MailedCode(string email)
        {
            return Regex.Matches(Output.Text, "Mail to " + Regex.Escape(email) + ": your code is (\\d{6})").Last().Groups[1].Value;
        }

        /// <summary>
        /// A confirmed user who has logged in once, its token held; later pages start from here.
        /// </summary>
        public static string LoggedInUser()
        {
            var email = NewEmail();
            ApiHelper.AuthToken = null;
            ApiHelper.Post("api/register", new { FirstName = "Test", Surname = "Athlete", Email = email, Password = "secret" });
            ApiHelper.Post("api/authenticate", new { Code = MailedCode(email) });
            var login = ApiHelper.Post("api/login", new { Email = email, Password = "secret" });
            ApiHelper.AuthToken = (string)JObject.Parse(login.Content.ReadAsStringAsync().Result)["AuthToken"];
            return email;
        }

        public class CapturedOutput : TextWriter
        {
            private readonly StringBuilder text = new StringBuilder();
            private readonly TextWriter console = Console.Out;

            public override Encoding Encoding => Encoding.UTF8;

            public string Text
            {
                get { lock (text) { return text.ToString(); } }
            }

            public override void Write(char value)
            {
                lock (text) { text.Append(value); }
                console.Write(value);
            }
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
