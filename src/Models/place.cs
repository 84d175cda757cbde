/*
 * Entity for a named place, with the tour_places links that attach it to tours; the constructor
 * starts that collection empty.
 */
namespace LorriRix.Models
{
    using System.Collections.Generic;
    
    public class place
    {
        public place()
        {
            this.tour_places = new HashSet<tour_places>();
        }
    
        public int Id { get; set; }
        public string name { get; set; }
    
        public virtual ICollection<tour_places> tour_places { get; set; }
    }
}
