/*
 * Entity Framework 6 context exposing the kullanici and versiyon sets; its connection string is
 * read from configuration under the name aaa___FrekansEntities.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace OtomatikSurfer
{
    public class aaa___FrekansEntities : DbContext
    {
        public aaa___FrekansEntities()
            : base("name=aaa___FrekansEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model must come from the EDMX metadata named in the connection string; building
            // it by convention throws instead.
            throw new UnintentionalCodeFirstException();
        }

        public DbSet<kullanici> kullanici { get; set; }
        public DbSet<versiyon> versiyon { get; set; }
    }
}
