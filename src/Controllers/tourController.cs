/*
 * Lists tours with their places to any logged-in user and lets a client book one tour, which is
 * stored on their client record.
 */
using LorriRix.Models;
using LorriRix.Models.TourModels;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace LorriRix.Controllers
{
    public class tourController : Controller
    {
        private iTour obj;

        public tourController (iTour i)
        {
            this.obj = i;
        }
        public ActionResult Tours()
        {
            string check = (string)this.Session["login"];
            if (check == null)
            {
                return RedirectToAction("../Home/index");
            }
            else
            {
                List<tour> t = this.obj.getTours();
                List<tourPlacesClass> l = new List<tourPlacesClass>();
                // One getTourPlaces call per tour pairs each tour with its places.
                for (int i = 0; i < t.Count; i++)
                {
                    tourPlacesClass temp = new tourPlacesClass();
                    temp.t = t[i];
                    temp.list = this.obj.getTourPlaces(t[i].Id);
                    l.Add(temp);
                }
                return View(l);
            }
        }
        public ActionResult addTourToClient(int id)
        {
            string login = (string)this.Session["login"];
            if (login != "Client")
                return RedirectToAction("../Home/index");

            // The unboxing cast needs Session["client_id"] to hold an int; LoginCheck sets it to
            // the client_user Id.
            int user_id = (int)this.Session["client_id"];
            client_user c = this.obj.getClientUser(user_id);
            client info_part = this.obj.getClient(c.info_id.Value);
            // A client who already has a tour keeps it, because the booking is written only when
            // tour_id is null. Either way, the request returns to Tours.
            if (info_part.tour_id == null)
            {
                info_part.tour_id = id;
                this.obj.modify(info_part);
            }
            return RedirectToAction("Tours");
        }
    }
}
