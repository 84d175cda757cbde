/*
 * Checks that public pages answer with their headings and that guests and clients are turned away
 * from admin pages and posts.
 */
using Xunit;

namespace LorriRix.Tests
{
    public class SiteTests
    {
        [Fact]
        public void PublicPagesAnswerWithTheirContent()
        {
            var guest = new Browser();
            Assert.Contains("/login/LoginClient", guest.Get(""));
            // Pairs of path and expected heading: the loop steps by two, so Home/About must
            // contain <h1>About</h1>.
            string[] pages = { "Home/index", "LorriRix tours", "Home/About", "About", "Home/Contact", "Contact",
                "Home/Destinations", "Destinations", "Home/Tours", "Tours", "Home/Register", "Register",
                "Home/clientSearch", "Client search", "Home/AdminHome", "Admin home", "admin/Index", "Admin" };
            for (int i = 0; i < pages.Length; i += 2)
                Assert.Contains("<h1>" + pages[i + 1] + "</h1>", guest.Get(pages[i]));
        }

        [Fact]
        public void GuestOrClientAskingForAnAdminPageOrActionIsSentHome()
        {
            var guest = new Browser();
            Assert.Equal("/Home/index", guest.Redirect("admin/addPlace"));
            string[] gets = { "SettingsAdmin", "removePlace/1", "doWork/1", "removeTour/1" };
            foreach (var action in gets)
                Assert.Equal("/Home/index", guest.Redirect("admin/" + action));
            string[] posts = { "editAdmin", "modifyPlace/1", "enterPlace", "modifyClient/1", "insertTour", "changeTour/1" };
            // Each admin form post from a guest is redirected home instead of saved; Post also
            // asserts a 302 Found status.
            foreach (var action in posts)
                Assert.Equal("/Home/index", guest.Post("admin/" + action, "name", "x", "pwd", "x"));
            var client = new Browser();
            client.Client();
            // A signed-in client is also refused the admin client list.
            Assert.Equal("/Home/index", client.Redirect("admin/ManageClients"));
        }
    }
}
