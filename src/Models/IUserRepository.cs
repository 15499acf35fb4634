/*
 * Declares the user-facing operations: saving a suggestion and read-only recipe lookups by id,
 * name or category.
 */
using System.Collections.Generic;

namespace EAD_project_4.Models
{
    public interface IUserRepository
    {
        void saveSuggestion(Suggestion suggestion);

        Recipe getRec(int id);

        Recipe searchRecipe(string name);

        List<Recipe> getMenu(int id);

        List<Recipe> showMenu(string category);
    }
}
