/*
 * Runs the site's controller actions end to end against a real database, feeding them form values,
 * files and a session through the fake context. Each test writes its own rows, tagged with a fresh
 * Guid so lookups find only that test's data. It then asserts on the redirect's action name or the
 * view model, and where it matters rereads the rows through a new database context. The ctx field
 * carries session state across controller instances within one test, while Ctl replaces the form
 * values on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using journey.Controllers;
using journey.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Web.Tests
{
    /// <summary>The site's jobs through its controllers against the test PostgreSQL (see test.sh).</summary>
    public class SiteTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with an empty session,
        /// form and file list.
        /// </summary>
        readonly FakeContext ctx = new FakeContext();

        /// <summary>
        /// Form arguments come as name, value pairs: ("UserName", "a", "Password", "pw") sets two
        /// values. An odd count makes form[i + 1] run past the end and throw.
        /// </summary>
        T Ctl<T>(params string[] form) where T : Controller, new()
        {
            // Clearing first keeps values from an earlier controller in the same test out of the
            // next one.
            ctx.Req.Values.Clear();
            for (int i = 0; i < form.Length; i += 2) ctx.Req.Values[form[i]] = form[i + 1];
            var c = new T();
            c.ControllerContext = new ControllerContext(ctx, new RouteData(), c);
            return c;
        }

        /// <summary>
        /// Throws InvalidCastException, failing the test, if the action returned anything but a
        /// route redirect.
        /// </summary>
        static string Action(ActionResult r) => (string)((RedirectToRouteResult)r).RouteValues["action"];

        /// <summary>What the controller's own filter answers before the action runs; null lets it run.</summary>
        static ActionResult Before(Controller c, string action)
        {
            // Builds the descriptor MVC would pass, with the action found by its method name, so
            // the controller's own filter sees the same action it would at run time.
            var run = new ActionExecutingContext(c.ControllerContext, new ReflectedActionDescriptor(c.GetType().GetMethod(action), action, new ReflectedControllerDescriptor(c.GetType())), new Dictionary<string, object>());
            ((IActionFilter)c).OnActionExecuting(run);
            // A filter that blocks the action sets Result. If the action may run, Result stays
            // null.
            return run.Result;
        }

        static IEnumerable<T> List<T>(ActionResult r) => (IEnumerable<T>)((ViewResult)r).Model;

        /// <summary>
        /// Each row is saved through its own short-lived context. Callers then read the generated
        /// key from the returned row, as with TPId.
        /// </summary>
        static T Add<T>(T row) where T : class
        {
            using (var de = new Database1Entities2()) { de.Add(row); de.SaveChanges(); }
            return row;
        }

        /// <summary>
        /// The Guid suffix lets a lookup by name find only this test's row, even when rows from
        /// other tests remain.
        /// </summary>
        static string Unique(string s) => s + " " + Guid.NewGuid();

        [Fact]
        public void HomePagesShowSlidersGalleryAndTours()
        {
            var slider = Add(new Slider { Images = Unique("/Files/s") });
            var place = Add(new TourPLace { TPName = Unique("Place") });
            var image = Add(new Gallery { Images = Unique("/Files/g") });
            var home = Ctl<HomeController>();
            // Contains rather than equality, because the tables may hold rows from other tests.
            Assert.Contains(List<Slider>(home.Index()), s => s.Images == slider.Images);
            Assert.Contains(List<TourPLace>(home.tours()), p => p.TPName == place.TPName);
            Assert.Contains(List<Gallery>(home.gallery()), g => g.Images == image.Images);
        }

        /// <summary>
        /// Both cases use the stored name unchanged, so only the password decides between the admin
        /// index and the Signin1w redirect.
        /// </summary>
        [Theory]
        [InlineData("", "pw", "index")]
        [InlineData("", "wrong", "Signin1w")]
        public void SigninNeedsNameAndPasswordOfAnAdminBeforeAdminPagesOpen(string suffix, string pass, string expected)
        {
            var admin = Add(new Admin { AdminName = Unique("admin"), Password = "pw" });
            Assert.Equal(expected, Action(Ctl<AdminController>("UserName", admin.AdminName + suffix, "Password", pass).Signin()));
            bool blnSignedIn = expected == "index";
            // A successful sign-in must store the name in the session. A failed one must leave it
            // unset.
            Assert.Equal(blnSignedIn ? admin.AdminName + suffix : null, ctx.Sess["username"]);
            // A fresh controller on the same context shows that the session alone decides whether
            // Delete runs or redirects to Signin1.
            ActionResult before = Before(Ctl<AdminController>(), "Delete");
            Assert.Equal(blnSignedIn ? null : "Signin1", before == null ? null : Action(before));
        }

        [Fact]
        public void LogoutEndsSessionAndGoesToSignin()
        {
            ctx.Sess["username"] = "admin";
            Assert.Equal("Signin1", Action(Ctl<AdminController>().Logout()));
            Assert.True(ctx.Sess.blnAbandoned);
        }

        [Fact]
        public void TourPlaceIsAddedListedAndUpdated()
        {
            string name = Unique("Place");
            // Adding redirects to the TourPLace list. The action hands back no id, so the id is
            // found by the unique name.
            Assert.Equal("TourPLace", Action(Ctl<AdminController>().AddTourPlace(new TourPLace { TPName = name, Date = "1 May", Time = "9:00", Duration = "3 days", Amount = "100" })));
            var admin = Ctl<AdminController>();
            int id = List<TourPLace>(admin.TourPLace()).Single(p => p.TPName == name).TPId;
            // The same place must appear in all three listing actions.
            Assert.Contains(List<TourPLace>(admin.index()), p => p.TPId == id);
            Assert.Contains(List<TourPLace>(admin.Admin()), p => p.TPId == id);
            Assert.Equal(name, ((TourPLace)((ViewResult)admin.UpdateTourPlace(id)).Model).TPName);

            // The update form uses fields t2 and t4 to t7. The check below maps them in order to
            // name, date, time, duration and amount.
            Assert.Equal("TourPLace", Action(Ctl<AdminController>("t2", name + "!", "t4", "2 May", "t5", "10:00", "t6", "4 days", "t7", "200").UpdateConfirm2(id)));
            // A new context rereads the row, so the check sees what was saved.
            using (var de = new Database1Entities2())
            {
                var p = de.TourPLaces.First(x => x.TPId == id);
                Assert.Equal(new[] { name + "!", "2 May", "10:00", "4 days", "200" }, new[] { p.TPName, p.Date, p.Time, p.Duration, p.Amount });
            }
        }

        [Fact]
        public void ReservationIsAddedListedForItsPlaceUpdatedAndDeleted()
        {
            int tpid = Add(new TourPLace { TPName = Unique("Place") }).TPId;
            // A reservation for the next place id must stay out of the listing, so Assert.Single
            // proves that the listing filters by place.
            Add(new Reservation { Name = "other place", TPId = tpid + 1 });
            string name = Unique("Ali");
            Assert.Equal("index", Action(Ctl<AdminController>("t3", name, "t4", "Street 1", "t5", "0300", "t6", "12345", "t7", "a@b.c", "tpid", tpid.ToString()).AddReservation()));

            // The form value is one less than the place id. The test expects both the session's
            // tpid and the single listed reservation to belong to tpid itself.
            var r = Assert.Single(List<Reservation>(Ctl<AdminController>("ToursPlace", (tpid - 1).ToString()).Reservation()));
            Assert.Equal(tpid, ctx.Sess["tpid"]);
            Assert.Equal(new[] { name, "Street 1", "0300", "12345", "a@b.c" }, new[] { r.Name, r.Address, r.ContactNo, r.CNIC, r.Email });
            Assert.Equal(name, ((Reservation)((ViewResult)Ctl<AdminController>().UpdateReservation(r.RId)).Model).Name);

            // Unlike AddReservation's t-numbered fields, the update form uses plain field names.
            Assert.Equal("index", Action(Ctl<AdminController>("Name", "Sara", "Address", "Street 2", "Contactno", "0311", "CNIC", "678", "Email", "s@b.c").UpdateConfirm(r.RId)));
            using (var de = new Database1Entities2())
            {
                var u = de.Reservations.First(x => x.RId == r.RId);
                Assert.Equal(new[] { "Sara", "Street 2", "0311", "678", "s@b.c" }, new[] { u.Name, u.Address, u.ContactNo, u.CNIC, u.Email });
            }

            // Delete redirects to index, and afterwards the row must be gone from the table.
            Assert.Equal("index", Action(Ctl<AdminController>().Delete(r.RId)));
            using (var de = new Database1Entities2())
                Assert.False(de.Reservations.Any(x => x.RId == r.RId));
        }

        [Fact]
        public void GalleryImageIsSavedUnderFilesListedAndDeleted()
        {
            // A fresh temp folder acts as the site root, so saved files can be checked and then
            // removed.
            ctx.Srv.Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            Directory.CreateDirectory(Path.Combine(ctx.Srv.Root, "Files"));
            string name = Guid.NewGuid() + ".png", text = Guid.NewGuid() + ".txt";
            // The finally block deletes the whole temp root, even when an assertion fails.
            try
            {
                // The .txt file comes first and must be skipped while the .png is saved, as the
                // two assertions below require.
                ctx.Req.FileList.List.Add(new FakeFile(text, new byte[] { 4 }));
                ctx.Req.FileList.List.Add(new FakeFile(name, new byte[] { 1, 2, 3 }));
                Assert.Equal("Gallery", Action(Ctl<AdminController>().AddGallery()));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(ctx.Srv.Root, "Files", name)));
                Assert.False(File.Exists(Path.Combine(ctx.Srv.Root, "Files", text)));

                // The gallery row's Images holds the site-relative path, "/Files/" plus the file
                // name.
                var g = List<Gallery>(Ctl<AdminController>().Gallery()).Single(x => x.Images == "/Files/" + name);
                Assert.Equal("Gallery", Action(Ctl<AdminController>().DeleteGallery(g.Id)));
                using (var de = new Database1Entities2())
                    Assert.False(de.Galleries.Any(x => x.Id == g.Id));
            }
            finally { Directory.Delete(ctx.Srv.Root, true); }
        }
    }
}
