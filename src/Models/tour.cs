/*
 * Entity for a tour: its name, optional start and end dates and price, and the clients and
 * tour_places links that refer to it. Every scalar except Id and name may be null. The constructor
 * starts both collections empty so they can be filled before any load.
 */
namespace LorriRix.Models
{
    using System;
    using System.Collections.Generic;
    
    public class tour
    {
        public tour()
        {
            this.clients = new HashSet<client>();
            this.tour_places = new HashSet<tour_places>();
        }
    
        public int Id { get; set; }
        public string name { get; set; }
        public Nullable<System.DateTime> st_date { get; set; }
        public Nullable<System.DateTime> end_date { get; set; }
        public Nullable<double> price { get; set; }
        public Nullable<int> places { get; set; }
    
        public virtual ICollection<client> clients { get; set; }
        public virtual ICollection<tour_places> tour_places { get; set; }
        public virtual tour_places tour_places1 { get; set; }
    }
}
