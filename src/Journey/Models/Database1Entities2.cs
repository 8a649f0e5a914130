using System.Configuration;
using Microsoft.EntityFrameworkCore;

namespace journey.Models
{
    public class Database1Entities2 : DbContext
    {
        public DbSet<TourPLace> TourPLaces { get; set; }

        public DbSet<Reservation> Reservations { get; set; }

        public DbSet<Admin> Admins { get; set; }

        public DbSet<Gallery> Galleries { get; set; }

        public DbSet<Slider> Sliders { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The connection string named Database1Entities2 is read from the app config on each
            // configuring pass. A missing entry throws here.
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["Database1Entities2"].ConnectionString);
        }
    }
}
