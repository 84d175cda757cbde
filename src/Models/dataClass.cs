/*
 * Pairs a client with its client_user so both can be saved or edited together.
 */
namespace LorriRix.Models
{
    public class dataClass
    {
         public client c { get; set; }
        public client_user u { get; set; }
    }
}
