/*
 * Serves the public side of the site without any session checks: static pages, recipe lists by
 * category, single recipe pages, name search, live category search as JSON, and saving visitor
 * suggestions. All data access goes through the IUserRepository that Ninject injects through the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using EAD_project_4.Models;
namespace EAD_project_4.Controllers
{
    public class UserController : Controller
    {
        //
        // GET: /User/
        IUserRepository iud;

        public UserController(IUserRepository obj)
        {
            this.iud = obj;

        }
        public ActionResult Index()
        {
            return View();
        }
          public ActionResult menu()
        {
            return View();
        }
        public ActionResult contact()
        {
            return View();
        }
        public ActionResult faq()
        {
            return View();
        }
        public ActionResult search()
        {
            return View();
        }
        public ActionResult add()
        {
            return View();
        }
        public ActionResult RecipePage()
        {
            return View();
        }
        /// <summary>
        /// The numeric id is passed unchanged to iud.getMenu, and the result renders in the
        /// CategoryMenu view.
        /// </summary>
        public ActionResult GetMenu(int id)
        {
            List<EAD_project_4.Models.Recipe> recipe= iud.getMenu(id);

            return View("CategoryMenu", recipe);

        }
        public ActionResult getRecipe(int id) 
        {
            Recipe r = iud.getRec(id);
            if (r == null)
            {
                return HttpNotFound();
            }

            return View("RecipePage", r);
        }
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult SearchRec(EAD_project_4.Models.Recipe r)
        {
            String n = r.Name;

            EAD_project_4.Models.Recipe res = iud.searchRecipe(n);
            // A result whose Name is null is treated as no match and sends the visitor back to
            // Index.
            if (res.Name != null)
            {
                return View("RecipePage", res);
            }
            return View("Index");

        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult suggest(Suggestion s)
        {
            // A suggestion is saved only if it passes model validation; either way, Index is
            // rendered.
            if (ModelState.IsValid)
            {
                iud.saveSuggestion(s);
            }
            return View("Index");

        }
        public JsonResult searchShow()
        {
            string text = Request["sender"];
            List<Recipe> shw = iud.showMenu(text);
            return Json(shw,JsonRequestBehavior.AllowGet);
        }
        
    }
}
