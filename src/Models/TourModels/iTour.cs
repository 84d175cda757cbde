/*
 * Tour-area contract: list tours and their place links, read a client or its user, and set which
 * tour a client is on.
 */
using System.Collections.Generic;

namespace LorriRix.Models.TourModels
{
    public interface iTour
    {
        List<place> getTourPlaces(int id);
        List<tour> getTours();
        List<tour_places> getTourPlaces();
        client getClient(int id);
        void modify(client c);
        client_user getClientUser(int id);
    }
}
