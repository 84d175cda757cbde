/*
 * Entity Framework context over the application's database; it connects through the connection
 * string named DBEntities3 and exposes one set per table that the repositories use.
 */
namespace LorriRix.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class DBEntities3 : DbContext
    {
        public DBEntities3()
            : base("name=DBEntities3")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here stops Entity Framework from building the model by code-first
            // conventions, so the mapping must come from the metadata named in the connection
            // string.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<admin> admins { get; set; }
        public DbSet<admin_user> admin_user { get; set; }
        public DbSet<client> clients { get; set; }
        public DbSet<client_user> client_user { get; set; }
        public DbSet<place> places { get; set; }
        public DbSet<tour> tours { get; set; }
        public DbSet<tour_places> tour_places { get; set; }
    }
}
