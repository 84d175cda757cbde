using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorriRix.Tests
{
    // A client with its own cookies, talking to the site that run.sh started.
    public class Browser
    {
        private HttpClient client;

        public Browser()
        {
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            this.client = new HttpClient(handler);
            this.client.BaseAddress = new Uri(Environment.GetEnvironmentVariable("LORRIRIX_URL") ?? "http://localhost:8080/");
        }

        public string Get(string path)
        {
            var response = this.client.GetAsync(path).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        // The Location that a GET is sent to.
        public string Redirect(string path)
        {
            return this.client.GetAsync(path).Result.Headers.Location.ToString();
        }

        // Posts the fields (name, value, name, value, ...) and returns the Location it is sent to.
        public string Post(string path, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            var response = this.client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            return response.Headers.Location.ToString();
        }

        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        // The id in the first link to action that follows text in the page.
        public static string Id(string page, string text, string action)
        {
            Assert.Contains(text, page);
            var match = Regex.Match(page.Substring(page.IndexOf(text)), "/" + action + "/(\\d+)");
            Assert.True(match.Success, text + " has no " + action + " link");
            return match.Groups[1].Value;
        }

        public static Browser Admin(string pwd = "admin")
        {
            var browser = new Browser();
            Assert.Equal("/Home/AdminHome", browser.Post("login/LoginCheckAdmin", "pwd", pwd));
            return browser;
        }

        // Registers a new client and signs it in; returns its user name.
        public string Client(string pwd = "pw")
        {
            var username = Unique("user");
            Assert.Equal("/login/registeredMsg", this.Post("login/RegisterClient", "name", username, "address", "Street 1",
                "phno", "123", "email", username + "@example.org", "UserName", username, "pwd", pwd));
            Assert.Equal("/Home/index", this.Post("login/LoginCheck", "username", username, "pwd", pwd));
            return username;
        }
    }
}
