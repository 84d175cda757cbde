/*
 * Pairs a tour with a list of places, the shape that getTourPlaces(int) produces for one tour.
 */
using System.Collections.Generic;

namespace LorriRix.Models
{
    public class tourPlacesClass
    {
        public tour t { get; set; }
        public List<place> list { get; set; }
    }
}
