/*
 * Entity for a client's contact details, optionally tied to one tour through tour_id, with the
 * client_user logins that point at it.
 */
namespace LorriRix.Models
{
    using System;
    using System.Collections.Generic;
    
    public class client
    {
        /// <summary>
        /// Starts the logins collection empty so it can be added to before any load.
        /// </summary>
        public client()
        {
            this.client_user = new HashSet<client_user>();
        }
    
        public int id { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string phno { get; set; }
        public Nullable<int> tour_id { get; set; }
        public string email { get; set; }
    
        public virtual tour tour { get; set; }
        public virtual ICollection<client_user> client_user { get; set; }
    }
}
