/*
 * Covers client registration and sign-in, the user-name check, admin sign-in, refused passwords
 * and sign-out, each through a fresh Browser whose cookies start empty.
 */
using Xunit;

namespace LorriRix.Tests
{
    public class LoginTests
    {
        [Fact]
        public void ClientRegistersAndSignsIn()
        {
            var client = new Browser();
            client.Client();
            var home = client.Get("Home/index");
            Assert.Contains("/place/Destinations", home);
            Assert.Contains("/login/logout", home);
        }

        [Fact]
        public void CheckUserNameAnswersTrueForTakenAndEmptyNames()
        {
            var browser = new Browser();
            var taken = browser.Client();
            Assert.Equal("true", browser.Get("login/CheckUserName?UserName=" + taken));
            // An empty name also answers true, so it counts as taken; a new unique name answers
            // false.
            Assert.Equal("true", browser.Get("login/CheckUserName?UserName="));
            Assert.Equal("false", browser.Get("login/CheckUserName?UserName=" + Browser.Unique("free")));
        }

        [Fact]
        public void AdminSignsIn()
        {
            Assert.Contains("/admin/ManageClients", Browser.Admin().Get("Home/AdminHome"));
        }

        [Fact]
        public void WrongPasswordsAreRefused()
        {
            var browser = new Browser();
            var username = browser.Client("right");
            // A refused client goes back to the client login page, and a refused admin goes back
            // to the admin login page.
            Assert.Equal("/login/LoginClient", new Browser().Post("login/LoginCheck", "username", username, "pwd", "wrong"));
            Assert.Equal("/login/LoginAdmin", new Browser().Post("login/LoginCheckAdmin", "pwd", "wrong"));
        }

        [Fact]
        public void SignOutEndsTheSession()
        {
            var client = new Browser();
            client.Client();
            Assert.Equal("/Home/index", client.Redirect("login/logout"));
            // After logout, the destinations page sends the user home as it would a guest, and
            // home offers the client login link again.
            Assert.Equal("/Home/index", client.Redirect("place/Destinations"));
            Assert.Contains("/login/LoginClient", client.Get("Home/index"));
        }
    }
}
