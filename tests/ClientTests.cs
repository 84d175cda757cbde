/*
 * Checks what a signed-in client sees and can do: browse destinations and tours, book a tour, and
 * change their own details. The Tour helper has an admin add two new places and a tour over both.
 * It returns the name, id and place names in one array for matching against pages. Each test makes
 * its own client through Browser.Client.
 */
using Xunit;

namespace LorriRix.Tests
{
    public class ClientTests
    {
        // A tour the admin puts in with two new places; returns { tour name, tour id, place names... }.
        private static string[] Tour(Browser admin)
        {
            // Slot 1 stays empty until the tour's id is read from the list below.
            string[] n = { Browser.Unique("Tour"), "", Browser.Unique("Lisbon"), Browser.Unique("Porto") };
            var p = AdminTests.Places(admin, n[2], n[3]);
            admin.Post("admin/insertTour", "name", n[0], "price", "250", "st_date", "2027-08-01", "end_date", "2027-08-09", p[0], "on", p[1], "on");
            n[1] = Browser.Id(admin.Get("admin/ManageTours"), n[0], "admin/editTour");
            return n;
        }

        [Fact]
        public void ClientSeesDestinationsAndToursWithTheirPlaces()
        {
            var tour = Tour(Browser.Admin());
            var client = new Browser();
            client.Client();
            var destinations = client.Get("place/Destinations");
            Assert.Contains("<li>" + tour[2] + "</li>", destinations);
            Assert.Contains("<li>" + tour[3] + "</li>", destinations);
            var tours = client.Get("tour/Tours");
            // The tours page shows the name with start and end dates, then the price before the
            // place names, plus a booking link by tour id.
            Assert.Contains(tour[0] + ", 2027-08-01 to 2027-08-09", tours);
            Assert.Contains("250: " + tour[2] + ", " + tour[3], tours);
            Assert.Contains("/tour/addTourToClient/" + tour[1], tours);
        }

        [Fact]
        public void ClientBooksATourAndKeepsIt()
        {
            var admin = Browser.Admin();
            var first = Tour(admin);
            var second = Tour(admin);
            var client = new Browser();
            var username = client.Client();
            Assert.Equal("/tour/Tours", client.Redirect("tour/addTourToClient/" + first[1]));
            Assert.Equal("/tour/Tours", client.Redirect("tour/addTourToClient/" + second[1]));
            client.Redirect("login/logout");
            client.Post("login/LoginCheck", "username", username, "pwd", "pw");
            // After signing out and in again, the home page still names the first tour, so the
            // second booking did not replace it.
            Assert.Contains("Your tour: " + first[0], client.Get("Home/index"));
        }

        [Fact]
        public void ClientChangesOwnDetails()
        {
            var client = new Browser();
            var username = client.Client();
            var page = client.Get("client/SettingsClient");
            Assert.Contains("value=\"Street 1\"", page);
            // The client's own id comes from the modifyClient action of the settings form.
            var id = Browser.Id(page, "<form", "client/modifyClient");
            var other = new Browser();
            other.Client();
            // Another client posting to this id is also sent home, and the next check shows the
            // first client's address unchanged.
            Assert.Equal("/Home/index", other.Post("client/modifyClient/" + id, "name", "x", "pwd", "x"));
            Assert.Contains("value=\"Street 1\"", client.Get("client/SettingsClient"));
            Assert.Equal("/Home/index", client.Post("client/modifyClient/" + id, "name", username, "address", "New Street",
                "email", "n@example.org", "phno", "5", "pwd", "pw2"));
            var again = new Browser();
            Assert.Equal("/Home/index", again.Post("login/LoginCheck", "username", username, "pwd", "pw2"));
            Assert.Contains("value=\"New Street\"", again.Get("client/SettingsClient"));
        }

        [Fact]
        public void OnlySignedInPeopleBrowseAndOnlyClientsBook()
        {
            var guest = new Browser();
            Assert.Equal("/Home/index", guest.Redirect("place/Destinations"));
            Assert.Equal("/Home/index", guest.Redirect("tour/Tours"));
            var tour = Tour(Browser.Admin());
            // An admin who tries to book is sent home instead of to the tours page.
            Assert.Equal("/Home/index", Browser.Admin().Redirect("tour/addTourToClient/" + tour[1]));
        }
    }
}
