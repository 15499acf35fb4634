/*
 * Holds an admin account; model validation rejects it when Name or Password is missing and reports
 * the given message.
 */
namespace EAD_project_4.Models
{
    using System.ComponentModel.DataAnnotations;

    public class Admin
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "Name is required")]
        public string Name { get; set; }
        [Required(ErrorMessage = "Password is required")]
        public string Password { get; set; }
    }
}
