/*
 * Entity Framework context for admins, recipes and suggestions, opened through the
 * Database1Entities2 connection string; throwing in OnModelCreating means the model must come from
 * an EDMX mapping rather than code-first conventions.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace EAD_project_4.Models
{
    public class Database1Entities2 : DbContext
    {
        public Database1Entities2()
            : base("name=Database1Entities2")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Admin> Admins { get; set; }
        public DbSet<Recipe> Recipes { get; set; }
        public DbSet<Suggestion> Suggestions { get; set; }
    }
}
