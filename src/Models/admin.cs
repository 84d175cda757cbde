/*
 * Holds an administrator's contact details and the admin_user entries linked to it; the
 * constructor gives a new admin an empty collection rather than null.
 */
namespace LorriRix.Models
{
    using System.Collections.Generic;
    
    public class admin
    {
        public admin()
        {
            this.admin_user = new HashSet<admin_user>();
        }
    
        public int id { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string phno { get; set; }
        public string email { get; set; }
    
        public virtual ICollection<admin_user> admin_user { get; set; }
    }
}
