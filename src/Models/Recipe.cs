/*
 * Recipe entity bound by the controllers and stored through the context; every text field is
 * Required, so model binding marks ModelState invalid when any field is missing and reports the
 * given message.
 */
namespace EAD_project_4.Models
{
    using System.ComponentModel.DataAnnotations;

    public class Recipe
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "Name is required")]       
        public string Name { get; set; }
                [Required(ErrorMessage = "Category is required")]

        public string Category { get; set; }
                [Required(ErrorMessage = "Ingredients are required")]

        public string Ingredients { get; set; }
                [Required(ErrorMessage = "Recipe is required")]

        public string Recipe1 { get; set; }
        [Required(ErrorMessage = "Image is required")]
        public string Image { get; set; }
    }
}
