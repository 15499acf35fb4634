/*
 * Holds a visitor's suggestion; model validation rejects it unless Name, Email and Message are all
 * given, each reporting its own message.
 */
namespace EAD_project_4.Models
{
    using System.ComponentModel.DataAnnotations;

    public class Suggestion
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "Name is required")]
        public string Name { get; set; }
        [Required(ErrorMessage = "Email is required")]
        public string Email { get; set; }
        [Required(ErrorMessage = "Message is required")]
        public string Message { get; set; }
    }
}
