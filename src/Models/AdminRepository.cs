/*
 * Implements the admin data operations over the Entity Framework context: admin accounts, login,
 * and recipe create, read, update, delete and search. Each method opens its own Database1Entities2
 * in a using block, so nothing is tracked between calls, and returned entities are detached once
 * the context is disposed. Writes that target an existing row first test for it with Any and then
 * load it with First, so a missing id does nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace EAD_project_4.Models
{
    public class AdminRepository: IAdminRepository
    {

        //Save new admin---------------

        public void save(Admin ad)
        {
            using (Database1Entities2 db = new Database1Entities2())
            {

                // This check is the only thing keeping names unique: an admin whose Name already
                // exists is ignored without error.
                bool ok = db.Admins.Any(x => x.Name.Equals(ad.Name));
                if (ok == false)
                {
                    db.Admins.Add(ad);
                    db.SaveChanges();
                }

            }
        }
        //adding recipe
        public void addRec(Recipe rec)
        {
            using(Database1Entities2 db=new Database1Entities2()){

                db.Recipes.Add(rec);
                db.SaveChanges();
            }
        }
        public bool checkAvailability(string name)
        {
            using (Database1Entities2 DB = new Database1Entities2())
            {
                // A count of zero means the name is free, e.g. no match gives 0 and returns true.
                int res = DB.Admins.Where(x => x.Name.Equals(name)).Count();
                if (res <= 0)
                {
                    return true;
                }
                return false;
            }

        }

        public void delete(int id)
        {
            using (Database1Entities2 db = new Database1Entities2())
            {

                bool ok = db.Recipes.Any(x => x.Id.Equals(id));
                if (ok == true)
                {
                    // The row is loaded so that Remove can mark the tracked entity as deleted
                    // before SaveChanges.
                    Recipe n = db.Recipes.First(x => x.Id.Equals(id));
                    db.Recipes.Remove(n);
                    db.SaveChanges();
                }
            }

        }


        //login-------------------------------
        public bool login(string user, string pas)
        {

            using (Database1Entities2 DB = new Database1Entities2())
            {
                // Returns true only when a matching name exists and its stored Password equals pas
                // by ordinal string comparison; an unknown name and a wrong password both give
                // false.
                bool ok = DB.Admins.Any(x => x.Name.Equals(user));
                if (ok == true)
                {
                    Admin A = DB.Admins.First(x => x.Name.Equals(user));
                    if (A.Password.Equals(pas))
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }

        }
        //Update-----------------------------------------------

        public void update(int id, string nam, string cat, string ing, string rec,string img)
        {
            using (Database1Entities2 DB = new Database1Entities2())
            {

                bool ok = DB.Recipes.Any(x => x.Id.Equals(id));
                if (ok == true)
                {
                    Recipe n = DB.Recipes.First(x => x.Id.Equals(id));
                    // A null argument leaves that column unchanged, so callers can update a subset
                    // of fields; an empty string still overwrites.
                    if (nam != null)
                    {
                        n.Name = nam;
                    }
                    if (cat != null)
                    {
                        n.Category = cat;
                    }
                    if (ing != null)
                    {
                        n.Ingredients = ing;
                    }
                    if (rec != null)
                    {
                        n.Recipe1 = rec;
                    }
                    if (img != null) {
                        n.Image = img;
                    }
                    // A single SaveChanges commits every changed column of the tracked entity
                    // together.
                    DB.SaveChanges();
                }
            }

        }
        public Recipe getRec(int id)
        {
            using (Database1Entities2 db = new Database1Entities2())
            {
                // FirstOrDefault returns null when no recipe has the id, which
                // AdminController.getRecipe turns into a 404.
                Recipe recipe = db.Recipes.FirstOrDefault(x => x.Id.Equals(id));
                return recipe;
            }
        }
        public List<Recipe> getMenu(int id)
        {
           using (Database1Entities2 db = new Database1Entities2())
           {
               // Loaded first as the default, so an id outside 1 to 8, such as 0 or 9, still
               // returns the Pakistani recipes.
               List<Recipe> cat = db.Recipes.Where(x => x.Category.Equals("Pakistani")).ToList();
               // Ids map to categories in order: 1 Pakistani, 2 Indian, 3 Chinese, 4 Thai, 5
               // Italian, 6 Bengali, 7 Singaporian, 8 Drinks.
               if (id == 1)
               {
                   cat = db.Recipes.Where(x => x.Category.Equals("Pakistani")).ToList();
               }
               else if (id == 2)
               {
                   cat = db.Recipes.Where(x => x.Category.Equals("Indian")).ToList();
               }
               else if (id == 3)
               {
                   cat = db.Recipes.Where(x => x.Category.Equals("Chinese")).ToList();
               }
               else if (id == 4)
               {
                   cat = db.Recipes.Where(x => x.Category.Equals("Thai")).ToList();
               }
               else if (id == 5)
               {
                   cat = db.Recipes.Where(x => x.Category.Equals("Italian")).ToList();
               }

               else if (id == 6)
               {
                   cat = db.Recipes.Where(x => x.Category.Equals("Bengali")).ToList();
               }

               else if (id == 7)
               {
                   cat = db.Recipes.Where(x => x.Category.Equals("Singaporian")).ToList();
               }
               else if (id == 8)
               {
                   cat = db.Recipes.Where(x => x.Category.Equals("Drinks")).ToList();
               } 
               return cat;

           }
        }
        public List<Recipe> showMenu(string category)
        {
            using (Database1Entities2 db = new Database1Entities2())
            {
                // ToList runs inside the using block, so the query executes before the context is
                // disposed.
                List<Recipe> cat = db.Recipes.Where(x => x.Category.Equals(category)).ToList();
                return cat;
            }
        }
        public Recipe searchRecipe(string name)
        {

            using (Database1Entities2 db = new Database1Entities2())
            {
                // A new Recipe is returned in every case; when no name contains the text, its Name
                // is null, which callers test for to detect no match.
                Recipe res = new Recipe();
                bool ok = db.Recipes.Any(x => x.Name.Contains(name));
                if (ok)
                {
                    // Contains matches substrings, e.g. kara finds Chicken Karahi; when several
                    // recipes match, First picks one with no ordering applied.
                    res = db.Recipes.First(x => x.Name.Contains(name));
                }
                else
                {
                    res.Name = null;
                }
                return res;
            }
        }
    }
}
