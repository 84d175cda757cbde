/*
 * Shows the list of all places to any logged-in user, admin or client; a request whose session has
 * no login value is sent back to the home page.
 */
using LorriRix.Models;
using LorriRix.Models.PlaceModels;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace LorriRix.Controllers
{
    public class placeController : Controller
    {
        private iPlace obj;

        public placeController (iPlace i)
        {
            this.obj = i;
        }
        public ActionResult Destinations()
        {
            string check = (string)this.Session["login"];
            if (check == null)
            {
                return RedirectToAction("../Home/index");
            }
            else
            {
                List<place> l= this.obj.getPlaces();
                return View(l);
            }
        }
    }
}
