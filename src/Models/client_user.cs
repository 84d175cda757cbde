/*
 * Login record for a client; the repositories pair it with its client by matching info_id to the
 * client's id.
 */
namespace LorriRix.Models
{
    using System;
    
    public class client_user
    {
        public int Id { get; set; }
        public string username { get; set; }
        public string pwd { get; set; }
        public Nullable<int> info_id { get; set; }
    
        public virtual client client { get; set; }
    }
}
