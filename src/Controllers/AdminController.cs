/*
 * Serves the admin side of a recipe site: login, adding admins, and adding, updating, deleting and
 * searching recipes, plus JSON endpoints for name availability and live category search. Data
 * calls go through the IAdminRepository that Ninject passes to the constructor. Many actions
 * require Session["userName"], which adminLogin sets and logout clears, and they redirect to
 * /Admin/login without it. Uploaded recipe images are written under /Images, and their web path is
 * stored on the recipe.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using EAD_project_4.Models;

namespace EAD_project_4.Controllers
{
    public class AdminController : Controller
    {
        //
        // GET: /Admin/
        IAdminRepository iad;
        /// <summary>
        /// Allowed upload extensions, matched against the lowercased extension, so photo.PNG passes
        /// as .png.
        /// </summary>
        static readonly string[] imageTypes = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };

        public AdminController(IAdminRepository obj)
        {
            this.iad = obj;

        }

        public ActionResult login()
        {
            return View();
        }
        public ActionResult addAdmin()
        {
            // Repeated guard in the page actions: with no name in the session, no admin has logged
            // in, so the browser is redirected to the login page instead.
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            return View();
        }
        public ActionResult adminStart()
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            return View();
        }
        public ActionResult add()
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            return View();
        }
        public ActionResult viewRec()
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            return View();
        }
        public ActionResult search()
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            return View();
        }

        public ActionResult update()
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            return View();
        }
        public ActionResult delete()
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            return View();
        }
        /// <summary>
        /// Answers JSON true when the repository finds no admin with the requested UserName and
        /// false otherwise; AllowGet is needed because MVC refuses JSON responses to GET requests
        /// by default.
        /// </summary>
        public JsonResult CheckUserName()
        {
            string name = Request["UserName"];
            bool ok= iad.checkAvailability(name);
            if (ok)
            {
                return Json(true, JsonRequestBehavior.AllowGet);
            }
            return Json(false, JsonRequestBehavior.AllowGet);
        }
        public ActionResult Create()
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            return View();
        }
        public ActionResult logout()
        {
            // Clearing the whole session removes userName, so the guarded actions redirect to
            // login until the next adminLogin.
            Session.Clear();
            return View("../User/Index");
        }
        [HttpPost]
        public  ActionResult adminAdd(Admin ad)
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }

            // save ignores an admin whose name already exists, so a duplicate name returns to
            // adminStart with nothing stored.
            iad.save(ad);
            return View("adminStart");
        }
        [HttpPost]
        public ActionResult Create(Admin ob)
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            if (ModelState.IsValid)
            {
                iad.save(ob);
            }
            return View();
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public  ActionResult addRec(Recipe obj)
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            if (ModelState.IsValid)
            {
                var file = Request.Files["image"];
                var filename = Path.GetFileName(file.FileName);
                // The extension test runs before anything is written, so uploading notes.txt
                // returns to adminStart without saving either the file or the recipe.
                if (!imageTypes.Contains(Path.GetExtension(filename).ToLowerInvariant()))
                {
                    return View("adminStart");
                }
                var path = Server.MapPath("/Images/" + filename);
                file.SaveAs(path);
                Recipe rec = new Recipe();
              
                rec.Name = obj.Name;
                rec.Category = obj.Category;
                rec.Ingredients = obj.Ingredients;
                rec.Recipe1 = obj.Recipe1;
                rec.Image = "/Images//" + filename;
               
                
                iad.addRec(rec);

            }
            return View("adminStart");
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public  ActionResult deleteRec()
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
           
            if (ModelState.IsValid)
            {
               
                // Int32.Parse throws on a missing or non-numeric id, e.g. "abc" gives a
                // FormatException; the repository ignores an unknown numeric id.
                int id = Int32.Parse(Request["id"]);
                
                iad.delete(id);
           }
            return View("adminStart");
        }
        [HttpPost]
        public  ActionResult adminLogin(Admin ad)
        {

            string user = ad.Name;
           
            string pas = ad.Password;

            // A matching name and password puts the admin's name in the session, which is what the
            // guarded actions check; a failed login renders the user home view.
            if (iad.login(user, pas))
            {
                Session["userName"] = ad.Name;
                return View("adminStart");
            }
            return View("../User/Index");
           
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public  ActionResult updateRec(Recipe rc)
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            if (ModelState.IsValid)
            {
                var file = Request.Files["image"];
                var filename = Path.GetFileName(file.FileName);
                // An empty filename means no new image was chosen; in that case both the extension
                // test and the save are skipped.
                if (filename != "" && !imageTypes.Contains(Path.GetExtension(filename).ToLowerInvariant()))
                {
                    return View("adminStart");
                }
                var path = Server.MapPath("/Images/" + filename);
                if (filename != "")
                {
                    file.SaveAs(path);
                }
                int id = rc.Id;
                // Fields come from the raw request rather than from rc; a field absent from the
                // form is null, and update then keeps the stored value.
                string name = Request["Name"];
                string cat = Request["category"];
                string ing = Request["Ingredients"];
                string rec = Request["Recipe1"];
                // With no upload, img is null and update keeps the current Image; uploading
                // cake.jpg gives /Images/cake.jpg.
                string img = filename != "" ? "/Images/" + filename : null;
                iad.update(id, name, cat, ing, rec,img);
            
             }
            return View("adminStart");
        }
        public ActionResult getRecipe(int id)
        {
            Recipe r = iad.getRec(id);
            if (r == null)
            {
                return HttpNotFound();
            }

            return  View("RecipePage",r);           
        }

        public ActionResult viewSuggestions()
        {
            if (Session["userName"] == null)
            {
                return Redirect("/Admin/login");
            }
            // Suggestions are read through a context created here instead of through iad; ToList
            // loads them all at once.
            EAD_project_4.Models.Database1Entities2 db = new EAD_project_4.Models.Database1Entities2();
            List<Suggestion> suggest = db.Suggestions.ToList();
            return View("viewSuggestions",suggest);
        }
        public ActionResult GetMenu(int id)
        {
             // The repository maps ids 1 to 8 to fixed categories, from Pakistani to Drinks; any
             // other id yields the Pakistani list.
             List<Recipe> recip = iad.getMenu(id);

             return View("CategoryMenu1", recip);

        }
        public JsonResult searchShow()
        {
            string text = Request["sender"];
            List<Recipe> shw = iad.showMenu(text);
            return Json(shw, JsonRequestBehavior.AllowGet);
        }
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult SearchRec(Recipe r)
        {
            String n = r.Name;

            Recipe res = iad.searchRecipe(n);
            // searchRecipe returns a Recipe with a null Name when nothing matches, so the name is
            // tested instead of the reference.
            if (res.Name != null)
            {
               return View("RecipePage", res);
            }
            return View("adminStart");
        }
	}
}
