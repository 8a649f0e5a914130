/*
 * Admin back office that manages tour places, reservations and gallery images through one Entity
 * Framework context held by the controller. OnActionExecuting runs before every action and sends
 * requests that have no "username" session value to Signin1. Signin must succeed first because it
 * sets that value, and Logout clears it by abandoning the session. Edit actions load a row with
 * First, overwrite its fields from request values, call SaveChanges and then redirect to a list
 * view.
 */
using journey.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace journey.Controllers
{
    public class AdminController : Controller
    {
        //
        // GET: /Admin/

        // Only the sign-in pages and Logout open without a signed-in admin.
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // The prefix match lets Signin, Signin1 and Signin1w through. For example, Reservation
            // with no session gets its Result set, which skips the action and redirects instead.
            string action = filterContext.ActionDescriptor.ActionName;
            if (Session["username"] == null && !action.StartsWith("Signin") && action != "Logout")
                filterContext.Result = RedirectToAction("Signin1");
        }

        public ActionResult Signin1()
        {
            return View();
        }

        public ActionResult Logout()
        {
            Session.Abandon();
            return RedirectToAction("Signin1");
        }

        public ActionResult Signin1w()
        {
            return View();
        }

        public ActionResult Admin()
        {
            return View(de.TourPLaces.ToList());
        }
        /// <summary>
        /// Field initializers run before any action regardless of where the field sits, so every
        /// action here sees this context. MVC normally creates a controller per request, which
        /// gives one context per request.
        /// </summary>
        Database1Entities2 de = new Database1Entities2();

        public ActionResult index()
        {
            return View(de.TourPLaces.ToList());
        }

        public ActionResult Reservation()
        {
            // The posted value is shifted by one, so ToursPlace 0 gives tpid 1. int.Parse throws
            // if the field is missing or not numeric.
            int tpid = int.Parse(Request["ToursPlace"]) + 1;
            Session["tpid"] = tpid;
            return View(de.Reservations.Where(n => n.TPId == tpid).ToList());
        }

        public ActionResult TourPLace()
        {
            return View(de.TourPLaces.ToList());
        }

        [HttpPost]
        public ActionResult AddReservation()
        {

            string Name = Request["t3"];
            string Address = Request["t4"];
            string ContactNo = Request["t5"];
            string CNIC = Request["t6"];
                string Email = Request["t7"];
                string TPId = Request["tpid"];

            Reservation ob = new Reservation();
            ob.Name = Name;
            ob.Address = Address;
            ob.ContactNo = ContactNo;
            ob.CNIC = CNIC;
            ob.Email = Email;
            // TPId is parsed last, after the other fields are set, so a bad tpid throws here
            // before anything is added or saved.
            ob.TPId = int.Parse(TPId);

            de.Reservations.Add(ob);
            de.SaveChanges();
            return RedirectToAction("index");
        }

        public ActionResult UpdateReservation(int id)
        {
            // First throws when no reservation has this RId.
            Reservation a = de.Reservations.First(x => x.RId == id);
            return View(a);
        }

        public ActionResult UpdateConfirm(int id)
        {
            Reservation a = de.Reservations.First(x => x.RId == id);
                // A field absent from the request reads as null and overwrites the stored value
                // with null.
                string Name = Request["Name"];
                string Address = Request["Address"];
                string ContactNo = Request["Contactno"];
                string CNIC = Request["CNIC"];
                string Email = Request["Email"];
            
            a.Name = Name;
            a.Address = Address;
            a.ContactNo = ContactNo;
            a.CNIC = CNIC;
            a.Email = Email;

            // The context tracks a from the query above, so SaveChanges writes these edits.
            de.SaveChanges();
            return RedirectToAction("index");
        }
        public ActionResult Delete(int id)
        {
                Reservation a = de.Reservations.First(x => x.RId == id);
            de.Reservations.Remove(a);
            de.SaveChanges();
            return RedirectToAction("index");
        }

        [HttpPost]
        public ActionResult AddTourPlace(TourPLace  obj)
        {
      // Model binding fills TourPLace from form fields named like its properties.
      de.TourPLaces.Add(obj);
              de.SaveChanges();
              return RedirectToAction("TourPLace");
        }

        public ActionResult UpdateTourPlace(int id)
        {
            TourPLace b = de.TourPLaces.First(x => x.TPId == id);
            return View(b);
        }
        public ActionResult UpdateConfirm2(int id)
        {
            TourPLace a = de.TourPLaces.First(x => x.TPId == id);
            // Form names t2 and t4 to t7 map to name, date, time, duration and amount, all stored
            // as strings.
            string Name = Request["t2"];
                string Date = Request["t4"];
                string Time = Request["t5"];
                string Duration = Request["t6"];
                string Amount = Request["t7"];
            
            a.Amount = Amount;
            a.TPName = Name;
            a.Date = Date;
            a.Time = Time;
            a.Duration = Duration;

            de.SaveChanges();
            return RedirectToAction("TourPLace");
        }


        //for Signin Admin

        public ActionResult Signin()
        {
            var An = Request["UserName"];
              var pass = Request["Password"];

              // Both filters must match, so this is an AND of name and password; Any only asks
              // whether such a row exists.
              var cond = de.Admins.Where(n=>n.AdminName== An).Where(n=>n.Password==pass);

            if(cond.Any())
            {
                // This is the value OnActionExecuting checks to let later admin requests through.
                Session["username"] = An;
                return RedirectToAction("index");
            }
            else
            {
                return RedirectToAction("Signin1w");
            }
        }

        [HttpPost]
        public ActionResult AddGallery()
        {
            Gallery obj = new Gallery();
            for (int i = 0; i < Request.Files.Count; i++)
            {
                var file = Request.Files[i];
                // GetFileName drops any directory part the client sent.
                string fileName = System.IO.Path.GetFileName(file.FileName);
                // Only images are kept: the folder is served with the site.
                if (!new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }.Contains(System.IO.Path.GetExtension(fileName).ToLowerInvariant()))
                    continue;
                // For example, Photo.JPG lowers to .jpg and is kept: it is saved under
                // ~/Files/Photo.JPG and Images becomes /Files/Photo.JPG. A file named notes.txt is
                // skipped.
                string path = "~/Files/" + fileName;
                obj.Images = "/Files/" + fileName;
                file.SaveAs(Server.MapPath(path));
                de.Galleries.Add(obj);
                de.SaveChanges();
            }
            return RedirectToAction("Gallery");
        }
        public ActionResult Gallery()
        {
            return View(de.Galleries.ToList());
        }
        public ActionResult DeleteGallery(int id)
        {
            Gallery g = de.Galleries.First(x => x.Id == id);
            // Removes only the database row; the image file under Files stays on disk.
            de.Galleries.Remove(g);
            de.SaveChanges();
            return RedirectToAction("Gallery");
        }


    }
}
