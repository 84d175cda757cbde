/*
 * Admin login record holding a password, with navigation to the related admin row.
 */
namespace LorriRix.Models
{
    using System;
    
    public class admin_user
    {
        public int Id { get; set; }
        public string pwd { get; set; }
        public Nullable<int> info_id { get; set; }
    
        public virtual admin admin { get; set; }
    }
}
