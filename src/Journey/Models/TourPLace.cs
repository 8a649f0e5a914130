using System.ComponentModel.DataAnnotations;

namespace journey.Models
{
    public class TourPLace
    {
        [Key]
        public int TPId { get; set; }

        public string TPName { get; set; }

        /// <summary>
        /// Date, Time, Duration and Amount are kept as free text, not parsed values.
        /// </summary>
        public string Date { get; set; }

        public string Time { get; set; }

        public string Duration { get; set; }

        public string Amount { get; set; }

    }
}
