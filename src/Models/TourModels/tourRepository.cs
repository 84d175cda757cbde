/*
 * Backs the tour area: lists tours and tour–place links, finds one tour's places, reads a client
 * or client_user, and records a client's chosen tour. Each method opens and disposes its own
 * context. getTourPlaces(int) reuses the unfiltered getTourPlaces() for the links, then looks up
 * the places by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace LorriRix.Models.TourModels
{
    public class tourRepository : iTour
    {
        public List<tour> getTours()
        {
            List<tour> tours;
            using (var db = new DBEntities3())
            {
                tours = db.tours.ToList();
            }
            return tours;
        }
        public List<tour_places> getTourPlaces()
        {
            List<tour_places> list;
            using (var db = new DBEntities3())
            {
                list = db.tour_places.ToList();
            }
            return list;
        }

        /// <summary>
        /// Example: links (tour 4, place 1), (tour 4, place 9) and (tour 6, place 1) with id 4 give
        /// places 1 and 9, in link order; a link to a deleted place adds null.
        /// </summary>
        public List<place> getTourPlaces(int id)
        {
            List<place> list = new List<place>();
            using (var db = new DBEntities3())
            {
                var placesid = getTourPlaces();
                for (int i = 0; i < placesid.Count; i++)
                {
                    if (placesid[i].tour_id == id && placesid[i].tour_id != null)
                    {
                        list.Add(db.places.Find(placesid[i].place_id));
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Returns null instead of throwing when no client matches.
        /// </summary>
        public client getClient(int id)
        {
            client c;
            using (var db = new DBEntities3())
            {
                try
                {
                    c = db.clients.Where(x => x.id == id).First();
                }
                catch (Exception)
                {
                    c = null;
                }
            }
            return c;
        }  
        /// <summary>
        /// Only tour_id is taken from c, so other changed fields are not saved, and a null tour_id
        /// takes the client off any tour; throws when c.id is unknown.
        /// </summary>
        public void modify(client c)
        {
            using(var db = new DBEntities3())
            {
                var client = db.clients.Where(x => x.id == c.id).First();
                client.tour_id = c.tour_id;
                db.SaveChanges();
                
            }
        }
        /// <summary>
        /// Throws when the id is unknown.
        /// </summary>
        public client_user getClientUser(int id)
        {
            client_user user;
            using (var db = new DBEntities3())
            {
                user = db.client_user.Where(x => x.Id == id).First();
            }
            return user;
        }

    }
}
