/*
 * Link row joining one place to one tour through place_id and tour_id, either of which may be
 * null; the repositories filter on tour_id and look up place_id to list a tour's places.
 */
namespace LorriRix.Models
{
    using System;
    using System.Collections.Generic;
    
    public class tour_places
    {
        public tour_places()
        {
            this.tours = new HashSet<tour>();
        }
    
        public int id { get; set; }
        public Nullable<int> place_id { get; set; }
        public Nullable<int> tour_id { get; set; }
    
        public virtual place place { get; set; }
        public virtual tour tour { get; set; }
        public virtual ICollection<tour> tours { get; set; }
    }
}
