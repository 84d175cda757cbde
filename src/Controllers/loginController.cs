/*
 * Handles client registration, client and admin login, logout and a user-name availability check,
 * all through the injected ilogin repository. A successful login writes the session values that
 * the other controllers test. These are login ("Client" or "Admin"), client_id or admin_id, and,
 * for a client booked on a tour, tour_id and tour_name.
 */
using LorriRix.Models;
using System;
using System.Web;
using System.Web.Mvc;

namespace LorriRix.Controllers
{
    public class loginController : Controller
    {
        private ilogin o;
        public  loginController(ilogin i )
        {
            this.o = i;
        }


        public ActionResult logout()
        {
            // Abandoning the session clears login, so the other controllers' checks redirect
            // afterwards.
            Session.Abandon();
            return RedirectToAction("../Home/index");
        }

        // GET: login
        public ActionResult Index()
        {
            return View();
        }



        [HttpPost]
       
        

        public ActionResult RegisterClient(client c, client_user u)
        {
            
            u.info_id = c.id;
            // The user name comes from the raw UserName field, the same field that CheckUserName
            // validates.
            u.username = Request["UserName"];
            this.o.save(c,u);
            return RedirectToAction("registeredMsg");
        }

        public ActionResult registeredMsg()
        {
            return View();
        }



        public ActionResult Register()
        {
            return View();
        }
        public ActionResult LoginAdmin()
        {
            return View();
        }
        public ActionResult LoginClient()
        {
            return View();
        }
        [HttpPost]
        
            public ActionResult LoginCheck(client_user u)
            {
            if (o.isValid(u))
            {
              client_user cu=  this.o.getClientUser(u);
                this.Session["login"]="Client";
                this.Session["client_id"] = cu.Id;
                client c = this.o.getClient(cu.info_id.Value);
                // For a client with no tour, tour_id and tour_name stay unset in the session.
                if (c.tour_id != null)
                {
                    this.Session["tour_id"] = c.tour_id;
                    tour t = this.o.getTour(c.tour_id.Value);
                    this.Session["tour_name"] = t.name;
                }
                return RedirectToAction("../Home/index");
            }


                return RedirectToAction("LoginClient");


            }
        [HttpPost]
        public ActionResult LoginCheckAdmin(admin_user u)
        {
            if (o.isValid(u))
            {
                this.Session["login"] = "Admin";
                // admin_id is taken from the posted model, not from a stored record.
                this.Session["admin_id"] = u.Id;
                return RedirectToAction("../Home/AdminHome");
            }
            return RedirectToAction("LoginAdmin");
        }
        
        /// <summary>
        /// Returns chekusername's boolean as JSON; AllowGet is needed because MVC otherwise refuses
        /// JSON results for GET requests.
        /// </summary>
        public JsonResult CheckUserName()
        {
            string UserName = Request["UserName"];
            bool validate = o.chekusername(UserName);
            return Json(validate, JsonRequestBehavior.AllowGet);
        }
    }
}
