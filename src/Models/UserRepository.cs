/*
 * Serves the user-facing side through Entity Framework. Each method opens its own
 * Database1Entities2 context in a using block, so no state is shared between calls. Results are
 * returned as materialized entities or lists, which keeps them usable after the context is
 * disposed.
 */
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Data.Entity;

namespace EAD_project_4.Models
{
    public class UserRepository : IUserRepository
    {
        public void saveSuggestion(Suggestion suggestion)
        {
            // SaveChanges must run inside the using block, before the context is disposed, or the
            // added suggestion is never written.
            using (Database1Entities2 db2 = new Database1Entities2())
            {
                db2.Suggestions.Add(suggestion);
                db2.SaveChanges();
            }
        }

        public Recipe getRec(int id)
        {

            using (Database1Entities2 db2 = new Database1Entities2())
            {
                // FirstOrDefault returns null when no recipe has this Id.
                Recipe n = db2.Recipes.FirstOrDefault(x => x.Id.Equals(id));

                return n;
            }
        }

        public Recipe searchRecipe(string name)
        {
            using (Database1Entities2 db2 = new Database1Entities2())
            {
                // Callers always get a non-null Recipe. A null Name marks a miss, so test Name
                // rather than the returned reference.
                Recipe n = new Recipe();

                // Contains is a substring test, so "chick" matches "Chicken Karahi". The first
                // matching row is returned, and no ordering is specified.
                if (db2.Recipes.Any(x => x.Name.Contains(name)))
                {

                    n = db2.Recipes.First(x => x.Name.Contains(name));
                }
                else
                {
                    n.Name = null;
                }

                return n;
            }
        }

        public List<Recipe> getMenu(int id)
        {

            using (Database1Entities2 db2 = new Database1Entities2())

            {
                // Pakistani is the fallback: any id outside 1 to 8, such as 0 or 9, returns this
                // list unchanged.
                List<Recipe> n = db2.Recipes.Where(x => x.Category.Equals("Pakistani")).ToList();

                // Ids map to categories in this order: 1 Pakistani, 2 Indian, 3 Chinese, 4 Thai, 5
                // Italian, 6 Bengali, 7 Singaporian, 8 Drinks.
                if (id == 1)
                {
                    n = db2.Recipes.Where(x => x.Category.Equals("Pakistani")).ToList();
                }
                else if (id == 2)
                {
                    n = db2.Recipes.Where(x => x.Category.Equals("Indian")).ToList();
                }
                else if (id == 3)
                {
                    n = db2.Recipes.Where(x => x.Category.Equals("Chinese")).ToList();
                }
                else if (id == 4)
                {
                    n = db2.Recipes.Where(x => x.Category.Equals("Thai")).ToList();
                }
                else if (id == 5)
                {
                    n = db2.Recipes.Where(x => x.Category.Equals("Italian")).ToList();
                }
                else if (id == 6)
                {
                    n = db2.Recipes.Where(x => x.Category.Equals("Bengali")).ToList();
                }
                else if (id == 7)
                {
                    n = db2.Recipes.Where(x => x.Category.Equals("Singaporian")).ToList();
                }
                else if (id == 8)
                {
                    n = db2.Recipes.Where(x => x.Category.Equals("Drinks")).ToList();
                }
                return n;
            }
        }

        public List<Recipe> showMenu(string category)
        {
            using (Database1Entities2 db2 = new Database1Entities2())
            {
                // Matches the category exactly, so it must use the spelling stored in the
                // database.
                List<Recipe> n = db2.Recipes.Where(x => x.Category.Equals(category)).ToList();

                // An unknown category yields an empty list, not null.
                return n;
            }
        }
    }
}
