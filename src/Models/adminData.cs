/*
 * View model pairing an admin record with its admin login record.
 */
namespace LorriRix.Models
{
    public class adminData
    {
        public admin a { get; set; }
        public admin_user u { get; set; }
    }
}
