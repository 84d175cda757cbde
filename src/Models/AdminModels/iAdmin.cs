/*
 * Lists the admin-area operations adminRepository implements: client and client-user reads, edits
 * and deletes, place and tour upkeep, tour–place links and the single admin account.
 * getTourPlaces(int) returns the places for one tour, while getTour_Places(int) returns that
 * tour's link rows.
 */
using System.Collections.Generic;
namespace LorriRix.Models.AdminModels
{
    public interface iAdmin
    {
        client getClient(int id);
        client_user getClient_User(int id);
        void removeClientUser(int id);
        void removeClient(int id);
        void modify(dataClass dc);
		List<dataClass> getDataClassList();
        void saveClient(client c);
        void saveClientuser(client_user u);
        void save(dataClass dc);
        place getPlace(int id);
        void addPlace(place p);
        void removePlace(int id);
        void editPlace(place p);
        List<place> getPlaces();
        List<tour> getTours();
        List<place> getTourPlaces(int id);
        List<tour_places> getTour_Places(int id);
        void addTourPlace(tour_places t);
        void addTour(tour t);
        List<tour_places> getTourPlaces();
        void removeTourPlace(int id);
        tour getTour(int id);
        void removeTour(int id);
        void modifyTour(tour t);

        admin getAdmin();
        admin_user getAdminUser();

        void modifyAdmin(adminData ad);
    }
}
