/*
 * Runs the administrator's management screens for places, tours, clients and admin settings
 * through the injected iAdmin repository. Every action except Index first checks that the
 * session's login value equals "Admin" and otherwise redirects to ../Home/index. Form posts are
 * read partly by model binding and partly from Request fields by name. On the tour forms, each
 * place has a field named by its Id, and a field that is present marks that place as chosen. A
 * client is stored as a client_user row holding login details, which points through info_id to a
 * client row.
 */
using LorriRix.Models;
using LorriRix.Models.AdminModels;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Mvc;

namespace LorriRix.Controllers
{
    public class adminController : Controller
    {
        private iAdmin obj;
        /// <summary>
        /// Compared with Session["login"]. LoginCheckAdmin stores "Admin" there, so only admin
        /// sessions pass, and a missing session value is null and never matches.
        /// </summary>
        private string chek = "Admin"; 
        public adminController(iAdmin a)
        {
            this.obj = a;
        }
        public ActionResult SettingsAdmin()
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");

            // Bundles the admin record and its login record into one model for the settings view.
            adminData ac = new adminData();
            ac.a = this.obj.getAdmin();
            ac.u = obj.getAdminUser();
            return View(ac);
        }

        public ActionResult editAdmin(adminData ad)
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            obj.modifyAdmin(ad);
            return RedirectToAction("../Home/AdminHome");
        }
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult editPlace(int id)
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            place p = this.obj.getPlace(id);
            return View(p);
        }
        /// <summary>
        /// Builds a place from the route id and the posted name field only; every other place
        /// property keeps its default when passed to editPlace.
        /// </summary>
        [HttpPost]
        public ActionResult  modifyPlace(int id)
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            place p = new place();
            p.Id = id;
            p.name = Request["name"];
            this.obj.editPlace(p);
            // Each place change ends on ManagePlaces, which reads the list again from the
            // repository.
            return RedirectToAction("ManagePlaces");
        }
        public ActionResult removePlace(int id)
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            this.obj.removePlace(id);
            return RedirectToAction("ManagePlaces");
           
        }
        public ActionResult addPlace()
        {
            string login = (string)this.Session["login"];
            if (chek != login)
               return RedirectToAction("../Home/index");
            return View();
        }
        public ActionResult addTour()
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            // The form gets every place so the admin can choose the ones the new tour visits.
            List<place> p = this.obj.getPlaces();
            return View(p);
        }
        public ActionResult ManageTours()
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");

            // Pairs each tour with its places through one getTourPlaces call per tour, so a list
            // of n tours costs n+1 repository calls.
            List<tour> t = this.obj.getTours();
            List<tourPlacesClass> tp = new List<tourPlacesClass>();
            for (int i = 0; i < t.Count; i++)
            {
                tourPlacesClass temp = new tourPlacesClass();
                temp.t = t[i];
                temp.list = this.obj.getTourPlaces(t[i].Id);
                tp.Add(temp);
            }
            return View(tp);
        }
        [HttpPost]
        public ActionResult enterPlace(place p)
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            this.obj.addPlace(p);
            return RedirectToAction("ManagePlaces");
        }
        public ActionResult ManageClients()
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            List<dataClass> d= this.obj.getDataClassList();
            return View(d);
        }

        public ActionResult ManagePlaces()
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            List<place> l = this.obj.getPlaces();
            return View(l);
        }
      

        public ActionResult addClient()
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            return View();
        }
        public ActionResult editClient(int id)
        {
            string login = (string)this.Session["login"];
            if (chek!=login)
                return RedirectToAction("../Home/index");
            dataClass dc = new dataClass();
            dc.u = this.obj.getClient_User(id);
            // The route id is a client_user id, and its info_id then locates the client row; if
            // info_id is null, .Value throws InvalidOperationException.
            id = dc.u.info_id.Value;
            dc.c = this.obj.getClient(id);
            return View(dc);
        }
  
        public ActionResult doWork(int id)
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            client_user cu = this.obj.getClient_User(id);
            int InfoId = cu.info_id.Value;
            client c = this.obj.getClient(InfoId);
            // The login row is removed before the client row it refers to.
            this.obj.removeClientUser(cu.Id);
            this.obj.removeClient(c.id);
            return RedirectToAction("ManageClients");
        }

 
        [HttpPost]
        public ActionResult insertClient(dataClass dc)
        {
            string login = (string)this.Session["login"];
            if (chek!=login)
                return RedirectToAction("../Home/index");
            // The user name comes from the raw UserName field rather than the bound model, the
            // same field that CheckUserName in loginController reads.
            dc.u.username = Request["UserName"];
            this.obj.save(dc);
            return RedirectToAction("ManageClients");
        }
        
        [HttpPost]
        public ActionResult modifyClient(int id)
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            // Fresh objects carry only the ids of the stored rows plus the posted fields, so
            // modify receives each editable field, null wherever the request lacks that field.
            dataClass d = new dataClass();
            d.c = new client();
            d.u = new client_user();
            client_user cu = this.obj.getClient_User(id);
            id = cu.info_id.Value;
            client c = this.obj.getClient(id);
            d.c.id = c.id;
            d.u.Id = cu.Id;
            d.c.name = Request["name"];
            d.c.address = Request["address"];
            d.c.email = Request["email"];
            d.c.phno = Request["phno"];
            d.u.info_id = c.id;
            d.u.username = Request["username"];
            d.u.pwd = Request["pwd"];
            this.obj.modify(d);
            return RedirectToAction("../Home/AdminHome");
        }
        [HttpPost]
        public ActionResult insertTour()
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            tour t = new tour();
            t.name = Request["name"];
            // float.Parse and DateTime.Parse use the server's current culture and throw on a
            // missing or malformed field, so a bad form value ends the request with an exception.
            t.price = float.Parse(Request["price"]);
            t.st_date = DateTime.Parse(Request["st_date"]);
            t.end_date = DateTime.Parse(Request["end_date"]);
            List<place> pl = this.obj.getPlaces();
            List<tour_places> tp = new List<tour_places>();
            for (int i = 0; i < pl.Count; i++)
            {
                // A place is chosen when the request has a field named by its Id. For example,
                // with places 3, 5 and 7 and fields "3" and "7" posted, links are built for 3 and
                // 7 only.
                if (Request[pl[i].Id.ToString()] != null)
                {
                    tour_places temp = new tour_places();
                    temp.place_id = pl[i].Id;
                    // Provisional: tour_id is overwritten with t.Id again after addTour below.
                    temp.tour_id = t.Id;
                    tp.Add(temp);
                }
            }
            // The tour is added before its place links, and each link then takes the Id the tour
            // holds after that call.
            this.obj.addTour(t);
            for (int i = 0; i < tp.Count; i++)
            {
                tp[i].tour_id = t.Id;
                this.obj.addTourPlace(tp[i]);
            }
            return RedirectToAction("ManageTours");
        }
        public ActionResult removeTour(int id)
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            // Scans every tour_places row and removes this tour's links before the tour itself, so
            // no link is left pointing at a removed tour.
            List<tour_places> tp = this.obj.getTourPlaces();
            for(int i = 0; i < tp.Count;i++)
            {
                if (tp[i].tour_id==id)
                {
                    this.obj.removeTourPlace(tp[i].id);
                }
            }
            this.obj.removeTour(id);
            return RedirectToAction("ManageTours");
        }
        public ActionResult editTour(int id)
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            tour t = this.obj.getTour(id);
            // Keeps the tour's fields and id in session state for later requests in the same
            // session; tour_id is the same key LoginCheck sets for clients.
            this.Session["name"] =t.name;
            this.Session["st_date"] = t.st_date;
            this.Session["end_date"] = t.end_date;
            this.Session["price"] = t.price;
            this.Session["tour_id"] = id;
            List<place> p = this.obj.getPlaces();
            List<place> my = this.obj.getTourPlaces(id);
            placesClass pc = new placesClass();
            pc.allPlaces = p;
            // The view gets every place plus the Ids of this tour's places; for example, places 1
            // to 4 with tour places 2 and 4 give myPlaces [2, 4].
            List<int> l = new List<int>();
            for (int i = 0; i < my.Count; i++)
            {
                l.Add (my[i].Id);
            }
            pc.myPlaces = l;
            return View(pc);
        }

        [HttpPost]
        public ActionResult changeTour(int id)
        {
            string login = (string)this.Session["login"];
            if (chek != login)
                return RedirectToAction("../Home/index");
            tour t = new tour();
            t.Id = id;
            t.name = Request["name"];
            t.price = float.Parse(Request["price"]);
            t.st_date = DateTime.Parse(Request["st_date"]);
            t.end_date = DateTime.Parse(Request["end_date"]);
            List<place> pl = this.obj.getPlaces();
            // The chosen set is computed first, all old links are removed, the tour row is
            // updated, and then the new links are added. Afterwards the tour's links match exactly
            // the places named in the form.
            List<tour_places> tp = new List<tour_places>();
            for (int i = 0; i < pl.Count; i++)
            {
                if (Request[pl[i].Id.ToString()] != null)
                {
                    tour_places temp = new tour_places();
                    temp.place_id = pl[i].Id;
                    temp.tour_id = t.Id;
                    tp.Add(temp);
                }
            }
            List<tour_places> fetched = this.obj.getTour_Places(id);
            for (int i = 0; i < fetched.Count; i++)
            {
                this.obj.removeTourPlace(fetched[i].id);
            }
            this.obj.modifyTour(t);
            for (int i = 0; i < tp.Count; i++)
            {
                this.obj.addTourPlace(tp[i]);
            }
            return RedirectToAction("ManageTours");

        }

    }
}
