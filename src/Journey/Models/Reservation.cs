using System.ComponentModel.DataAnnotations;

namespace journey.Models
{
    public class Reservation
    {
        [Key]
        public int RId { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public string ContactNo { get; set; }

        public string CNIC { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// This matches TourPLace.TPId by name only; no navigation property or foreign key is
        /// declared.
        /// </summary>
        public int TPId { get; set; }

    }
}
