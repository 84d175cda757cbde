/*
 * Serves the site's content pages; each action renders its view with no model and no session
 * check.
 */
using LorriRix.Models.HomeModels;
using System.Web;
using System.Web.Mvc;

namespace LorriRix.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Ninject fills this through the constructor; no action here reads it.
        /// </summary>
        private  iHome obj;

        public HomeController(iHome  ob)
        {
            this.obj = ob;
            
        }
        /// <summary>
        /// This lowercase index action is where the other controllers send requests that fail their
        /// session checks.
        /// </summary>
        public ActionResult index()
        {
            return View();
        }
        public ActionResult About()
        {
            return View();

        }
        public ActionResult Contact()
        {
            return View();

        }
        public ActionResult Destinations()
        {
            return View();

        }

  
        public ActionResult Tours()
        {
            return View();
        }
        public ActionResult Register()
        {
            return View();
        }
        public ActionResult AdminHome()
        {
            return View();
        }

        public ActionResult clientSearch()
        {
            return View();
        }
    }
}
