/*
 * Slider row whose Images values the home Index view receives.
 */
using System.Web;

namespace journey.Models
{
    public class Slider
    {
        public int Id { get; set; }

        public string Images { get; set; }
        
    }
}
