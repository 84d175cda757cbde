/*
 * Lets a logged-in client view and change their own details. The client_user id kept in
 * Session["client_id"] finds the login row, and its info_id then finds the client row.
 */
using LorriRix.Models;
using LorriRix.Models.ClientModels;
using System.Web;
using System.Web.Mvc;

namespace LorriRix.Controllers
{
    public class clientController : Controller
    {
        private iClient obj;

        public clientController(iClient i)
        {
            this.obj = i;
        }
        public ActionResult SettingsClient()
        {
            if (this.Session["client_id"] == null)
                return RedirectToAction("../Home/index");
            client_user c = this.obj.getUserClient((int)Session["client_id"]);
            client c1 = this.obj.getClient(c.info_id.Value);
            dataClass dc = new dataClass();
            dc.c = c1;
            dc.u = c;
            return View(dc);
        }
        [HttpPost]
        public ActionResult modifyClient(int id)
        {
            // int.Equals(object) is true only for a boxed int of the same value, so a missing
            // session value or another client's id sends the request home.
            if (!id.Equals(this.Session["client_id"]))
                return RedirectToAction("../Home/index");
            dataClass d = new dataClass();
            d.c = new client();
            d.u = new client_user();
            client_user cu = this.obj.getUserClient(id);
            id = cu.info_id.Value;
            client c = this.obj.getClient(id);
            d.c.id = c.id;
            d.u.Id = cu.Id;
            d.c.name = Request["name"];
            d.c.address = Request["address"];
            d.c.email = Request["email"];
            d.c.phno = Request["phno"];
            d.u.info_id = c.id;
            // Unlike the admin version, username is never set here, so modify receives it as null.
            d.u.pwd = Request["pwd"];
            this.obj.modify(d);
            return RedirectToAction("../Home/index");
        }
    }
}
