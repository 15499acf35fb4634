/*
 * Declares the admin-side recipe store: saving admins and recipes, name availability and login
 * checks, updates and deletes, plus the same recipe lookups the user side offers.
 */
using System.Collections.Generic;

namespace EAD_project_4.Models
{
    public interface IAdminRepository
    {
        void save(Admin admin);

        void addRec(Recipe recipe);

        bool checkAvailability(string name);

        void delete(int id);

        bool login(string user, string pas);

        void update(int id, string nam, string cat, string ing, string rec, string img);

        Recipe getRec(int id);

        List<Recipe> getMenu(int id);

        List<Recipe> showMenu(string category);

        Recipe searchRecipe(string name);
    }
}
