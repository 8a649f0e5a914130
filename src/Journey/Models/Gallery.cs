/*
 * Gallery row whose Images holds the site-relative URL set by AddGallery.
 */
using System.Web;

namespace journey.Models
{
    public class Gallery
    {
        public int Id { get; set; }

        public string Images { get; set; }

    }
}
