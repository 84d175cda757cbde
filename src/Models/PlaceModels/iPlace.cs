/*
 * Contract for reading the full list of places.
 */
using System.Collections.Generic;

namespace LorriRix.Models.PlaceModels
{
    public interface iPlace
    {
        List<place> getPlaces();
    }
}
