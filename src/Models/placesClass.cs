/*
 * Holds a list of place ids alongside a list of place entities.
 */
using System.Collections.Generic;

namespace LorriRix.Models
{
    public class placesClass
    {
        public List<int> myPlaces { get; set; }
        public List<place> allPlaces { get; set; }
    }
}
