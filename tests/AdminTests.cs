/*
 * Drives the site's admin pages over HTTP as a signed-in administrator and checks each redirect
 * and the HTML that lists or edits records. Each test makes its names unique with Browser.Unique
 * and finds record ids from the edit link after those names. Each test then edits and removes what
 * it added. The password test changes the shared admin password and puts it back at its end, so
 * later tests that sign in with the default still work.
 */
using Xunit;

namespace LorriRix.Tests
{
    public class AdminTests
    {
        [Fact]
        public void ProfileChangeTakesTheNewPassword()
        {
            var admin = Browser.Admin();
            var name = Browser.Unique("Boss");
            // A successful save redirects to the admin home; the new password is posted as u.pwd
            // next to the a. detail fields.
            Assert.Equal("/Home/AdminHome", admin.Post("admin/editAdmin", "a.name", name, "a.address", "HQ",
                "a.email", "boss@example.org", "a.phno", "9", "u.pwd", "newpw"));
            // Signing in with the new password shows that it was stored, and the settings page
            // then shows the new name.
            var again = Browser.Admin("newpw");
            Assert.Contains(name, again.Get("admin/SettingsAdmin"));
            // The old password must now fail, and a refused admin sign-in is sent back to the
            // admin login page.
            Assert.Equal("/login/LoginAdmin", new Browser().Post("login/LoginCheckAdmin", "pwd", "admin"));
            // Restores the default name and password; without this step, every later
            // Browser.Admin() sign-in with "admin" would be refused.
            again.Post("admin/editAdmin", "a.name", "Admin", "u.pwd", "admin");
        }

        [Fact]
        public void ClientIsAddedEditedAndDeleted()
        {
            var admin = Browser.Admin();
            var name = Browser.Unique("Ann");
            Assert.Equal("/admin/ManageClients", admin.Post("admin/insertClient", "c.name", name, "c.address", "A",
                "c.email", "ann@example.org", "c.phno", "1", "UserName", "ann", "u.pwd", "apw"));
            var list = admin.Get("admin/ManageClients");
            // The list shows a user name made of the client's name plus digits, and the regex
            // captures it: for the name Ann1a2b3c4d, the cell <td>Ann1a2b3c4d7</td> yields
            // Ann1a2b3c4d7.
            var username = System.Text.RegularExpressions.Regex.Match(list, "<td>(" + name + "\\d+)</td>").Groups[1].Value;
            // That listed user name, not the posted "ann", signs in with the client's password.
            Assert.Equal("/Home/index", new Browser().Post("login/LoginCheck", "username", username, "pwd", "apw"));

            var id = Browser.Id(list, name, "admin/editClient");
            Assert.Contains("value=\"" + username + "\"", admin.Get("admin/editClient/" + id));
            var edited = Browser.Unique("Edited");
            Assert.Equal("/Home/AdminHome", admin.Post("admin/modifyClient/" + id, "name", edited, "address", "B",
                "email", "e@example.org", "phno", "2", "username", edited, "pwd", "apw2"));
            // The row shows the name, then the user name, then the email, and both of the first
            // two are the edited value here.
            Assert.Contains("<td>" + edited + "</td><td>" + edited + "</td><td>e@example.org</td>", admin.Get("admin/ManageClients"));

            // Deleting is a GET that redirects back to the client list.
            Assert.Equal("/admin/ManageClients", admin.Redirect("admin/doWork/" + id));
            Assert.DoesNotContain(edited, admin.Get("admin/ManageClients"));
        }

        [Fact]
        public void PlaceIsAddedEditedAndRemoved()
        {
            var admin = Browser.Admin();
            var name = Browser.Unique("Rome");
            Assert.Equal("/admin/ManagePlaces", admin.Post("admin/enterPlace", "name", name));
            var id = Browser.Id(admin.Get("admin/ManagePlaces"), name, "admin/editPlace");
            Assert.Contains("value=\"" + name + "\"", admin.Get("admin/editPlace/" + id));
            var edited = Browser.Unique("Roma");
            Assert.Equal("/admin/ManagePlaces", admin.Post("admin/modifyPlace/" + id, "name", edited));
            Assert.Contains(edited, admin.Get("admin/ManagePlaces"));
            Assert.Equal("/admin/ManagePlaces", admin.Redirect("admin/removePlace/" + id));
            Assert.DoesNotContain(edited, admin.Get("admin/ManagePlaces"));
        }

        // Adds places with these names; returns their ids.
        public static string[] Places(Browser admin, params string[] names)
        {
            var ids = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                admin.Post("admin/enterPlace", "name", names[i]);
                // The list is read again after each add, so each id belongs to the place just
                // added under its unique name.
                ids[i] = Browser.Id(admin.Get("admin/ManagePlaces"), names[i], "admin/editPlace");
            }
            return ids;
        }

        [Fact]
        public void TourKeepsExactlyThePlacesChecked()
        {
            var admin = Browser.Admin();
            string[] n = { Browser.Unique("P"), Browser.Unique("Q"), Browser.Unique("R") };
            var p = Places(admin, n);
            var name = Browser.Unique("Tour");
            // Checkbox fields are named by place id with the value "on"; only the first two places
            // are checked here.
            Assert.Equal("/admin/ManageTours", admin.Post("admin/insertTour", "name", name, "price", "99.5",
                "st_date", "2027-05-01", "end_date", "2027-05-10", p[0], "on", p[1], "on"));
            var page = admin.Get("admin/ManageTours");
            // The tour row shows the price, then the names of the checked places joined by a comma
            // and a space, the first place before the second.
            Assert.Contains("<td>99.5</td><td>" + n[0] + ", " + n[1] + "</td>", page);
            var id = Browser.Id(page, name, "admin/editTour");

            var edit = admin.Get("admin/editTour/" + id);
            Assert.Contains("value=\"2027-05-01\"", edit);
            // The edit form marks the first place checked and leaves the third unchecked, matching
            // what was posted.
            Assert.Contains("name=\"" + p[0] + "\" checked=\"checked\"", edit);
            Assert.Contains("name=\"" + p[2] + "\" />", edit);
            // Posting only the third place as checked must leave it as the tour's sole place.
            Assert.Equal("/admin/ManageTours", admin.Post("admin/changeTour/" + id, "name", name + "b", "price", "120",
                "st_date", "2027-06-01", "end_date", "2027-06-10", p[2], "on"));
            page = admin.Get("admin/ManageTours");
            Assert.Contains("<td>" + name + "b</td><td>2027-06-01</td><td>2027-06-10</td>", page);
            Assert.Contains("<td>120</td><td>" + n[2] + "</td>", page);

            Assert.Equal("/admin/ManageTours", admin.Redirect("admin/removeTour/" + id));
            Assert.DoesNotContain(name, admin.Get("admin/ManageTours"));
        }
    }
}
