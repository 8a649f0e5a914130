/*
 * Public pages of the site. Index, gallery and tours read the Sliders, Galleries and TourPLaces
 * tables through a controller-held Entity Framework context, and the last two are the tables
 * AdminController edits. The other actions return views with no model, and nothing here checks the
 * session.
 */
using journey.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace journey.Controllers
{
    public class HomeController : Controller
    {
        //
        // GET: /Home/
       Database1Entities2 de= new Database1Entities2();
        public ActionResult Index()
        {
            return View(de.Sliders.ToList());
        }

        public ActionResult NeelamValley()
        {
            return View();
        }

        public ActionResult LeepaValley()
        {
            return View();
        }
        public ActionResult FairyMeadows()
        {
            return View();
        }
        public ActionResult SaifulMalook()
        { return View(); }

        public ActionResult ShangrilaLake()
        {
            return View();
        }
        public ActionResult Kel()
        {
            return View();
        }

    
        public ActionResult about()
        {
            return View();
        }

        public ActionResult contacts()
        {
            return View();
        }

        public ActionResult gallery()
        {
            return View(de.Galleries.ToList());
        }
        public ActionResult tours(){
            return View(de.TourPLaces.ToList());
        }
    }
}
