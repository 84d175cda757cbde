/*
 * Gives the admin area its data access over clients, client users, places, tours, tour–place links
 * and the single admin account, each method opening its own DBEntities3 context and disposing it
 * before returning. Entities returned by reads are no longer tracked, so edits go through modify,
 * editPlace, modifyTour or modifyAdmin, which find the row again by key, copy fields onto it and
 * save. A client and its client_user are paired through client_user.info_id. Lookups by id throw
 * when nothing matches, except getClient and getClient_User, which return null.
 */
using LorriRix.Models.AdminModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace LorriRix.Models.AdminModels
{
    public class adminRepository : iAdmin
    {
        public client getClient(int id)
        {
            client c;
            using (var db = new DBEntities3())
            {
                // First throws InvalidOperationException when no client has this id; the catch
                // turns that, or any other failure in the query, into a null result for the caller
                // to test.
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
        public client_user getClient_User(int id)
        {
            client_user u;
            using (var db = new DBEntities3())
            {
                // Same rule as getClient: null instead of an exception when no client_user has
                // this Id.
                try
                {
                    u = db.client_user.Where(x => x.Id == id).First();
                }
                catch (Exception)
                {
                    u = null;
                }
            }
            return u;
        }
        /// <summary>
        /// First throws when the id is unknown; the row is loaded before Remove because the context
        /// can only delete an entity it tracks.
        /// </summary>
        public void removeClientUser(int id)
        {
            using (var db = new DBEntities3())
            {
                var x=db.client_user.Where(y => y.Id == id).First();
                db.client_user.Remove(x);
                db.SaveChanges();
            }
        }
        /// <summary>
        /// Removes only the client row; client_user rows whose info_id points at it are not removed
        /// here.
        /// </summary>
        public void removeClient(int id)
        {
            using (var db = new DBEntities3())
            {
                var x = db.clients.Where(y => y.id == id).First();
                db.clients.Remove(x);
                db.SaveChanges();
            }
        }
        /// <summary>
        /// Both dc.c.id and dc.u.Id must name existing rows, because Find returns null for an
        /// unknown key and the field copies below would then throw; both updates go out in one
        /// SaveChanges.
        /// </summary>
        public void modify(dataClass dc)
        {
            using (var db = new DBEntities3())
            {
                var c = db.clients.Find(dc.c.id);
                var u = db.client_user.Find(dc.u.Id);
                c.name = dc.c.name;
                c.address = dc.c.address;
                c.email = dc.c.email;
                c.phno = dc.c.phno;
                u.info_id = dc.u.info_id;
                u.pwd = dc.u.pwd;
                u.username = dc.u.username;
                db.SaveChanges();
            }
        }
        public void saveClient(client c)
        {
            using (var db = new DBEntities3())
            {
                db.clients.Add(c);
                db.SaveChanges();
            }
        }
        public void saveClientuser(client_user u)
        {
            using (var db = new DBEntities3())
            {
                db.client_user.Add(u);
                db.SaveChanges();
            }
        }
        /// <summary>
        /// Builds one dataClass per client_user, pairing it with the client whose id equals its
        /// info_id; clients without a user are left out, and each user costs one extra query.
        /// </summary>
        public List<dataClass> getDataClassList()
        {
            List<dataClass> dataList = new List<dataClass>();
            List<client_user> list = new List<client_user>();
            using (var db = new DBEntities3())
            {
                list = db.client_user.ToList();
                for(int i = 0; i < list.Count; i++)
                {
                    dataClass dc = new dataClass();
                    dc.u = list[i];
                    // The cast needs info_id to be set, and First below needs the matching client
                    // to exist; either gap throws and no list is returned.
                    int id = (int)list[i].info_id;
                    dc.c = db.clients.Where(x => x.id == id).First();
                    dataList.Add(dc);
                }
            }
            return dataList;
        }
        /// <summary>
        /// Inserts a new client and its client_user in one SaveChanges, replacing any username the
        /// caller supplied with one built from the client name.
        /// </summary>
        public void save(dataClass dc)
        {
            
            using (var db = new DBEntities3())
            {
                dc.u.info_id = dc.c.id;
                db.clients.Add(dc.c);
                dc.u.username = dc.c.name ?? "";
                Random r = new Random();
                // Example: name "Ann" and r.Next() returning 4821 give "Ann4821", and a null name
                // gives just "4821"; Next yields a non-negative int below int.MaxValue, so the
                // suffix length varies.
                dc.u.username = dc.u.username + r.Next();
            db.client_user.Add(dc.u);
            db.SaveChanges();
            }


        }
        public place getPlace(int id)
        {
           
            place p;
            using (var db = new DBEntities3())
            {
                p = db.places.Where(x => x.Id == id).First();
            }
            return p;

        }
        public void addPlace(place p)
        {

            using (var db = new DBEntities3())
            {
                if (p != null)
                {
                    db.places.Add(p);
                    db.SaveChanges();
                }
            }
        }
        public void removePlace(int id)
        {
            using (var db = new DBEntities3())
            {
                var p = db.places.Where(x => x.Id == id).First();
                if (p != null)
                {
                    db.places.Remove(p);
                    db.SaveChanges();
                }
            }
        }
        public void editPlace(place p)
        {
            using(var db = new DBEntities3())
            {
                // Only name is copied; a null p does nothing, and an unknown p.Id leaves p1 null.
                if (p != null) {
                    var p1 = db.places.Find(p.Id);
                    p1.name = p.name;
                    db.SaveChanges();
                }
            }
        }
        public List<place> getPlaces()
        {
            List<place> list = new List<place>();
            using (var db = new DBEntities3())
            {
                // ToList runs the query while the context is still open, so the returned list
                // stays usable after it is disposed.
                list = db.places.ToList();
            }
            return list;
        }
        public List<tour> getTours()
        {
            List<tour> list = new List<tour>();
            using (var db = new DBEntities3())
            {
                list = db.tours.ToList();
            }
            return list;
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
        /// Finds one tour's places in two steps: it loads every link through getTourPlaces(), which
        /// opens its own context, keeps the links whose tour_id equals id, and looks up each
        /// place_id with Find here. Example: links (tour 2, place 5) and (tour 3, place 7) with id
        /// 2 give just place 5; a link to a missing place adds null.
        /// </summary>
        public List<place> getTourPlaces(int id)
        {
            List<place> list = new List<place>();
            using (var db = new DBEntities3())
            {
                var placesid = getTourPlaces();
                for (int i = 0; i < placesid.Count; i++)
                {
                    if (placesid[i].tour_id == id && placesid[i].tour_id!=null)
                    {
                        list.Add(db.places.Find(placesid[i].place_id));
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Applies the same filter as getTourPlaces(int) but returns the link rows themselves,
        /// whose id is what removeTourPlace takes.
        /// </summary>
        public List<tour_places> getTour_Places(int id)
        {
            List<tour_places> list = new List<tour_places>();
            using (var db = new DBEntities3())
            {
                var placesid = getTourPlaces();
                for (int i = 0; i < placesid.Count; i++)
                {
                    if (placesid[i].tour_id == id && placesid[i].tour_id != null)
                    {
                        list.Add(placesid[i]);
                    }
                }
            }
            return list;
        }
        public void addTourPlace(tour_places t)
        {
            using (var db = new DBEntities3())
            {
                db.tour_places.Add(t);
                db.SaveChanges();
            }
        }
        public void addTour(tour t)
        {
            using (var db = new DBEntities3())
            {
                db.tours.Add(t);
                db.SaveChanges();
            }
        }
        /// <summary>
        /// id is the link row's own id, not a tour or place id; First throws when it is unknown.
        /// </summary>
        public void removeTourPlace(int id ) {
            using (var db = new DBEntities3())
            {
                var t = db.tour_places.Where(x => x.id == id).First();
                db.tour_places.Remove(t);
                db.SaveChanges();
            }
        }
        public tour getTour(int id)
        {
            tour t;
            using (var db = new DBEntities3())
            {
               t= db.tours.Where(x => x.Id == id).First();
            }
            return t;
        }
        /// <summary>
        /// Deletes the tour row only; its tour_places links and the clients whose tour_id points at
        /// it are not changed here.
        /// </summary>
        public void removeTour(int id)
        {
            using (var db = new DBEntities3())
            {
                var t = db.tours.Where(x => x.Id == id).First();
                db.tours.Remove(t);
                db.SaveChanges();
            }
        }
        /// <summary>
        /// Copies name, price and both dates onto the stored tour, leaving places and the links as
        /// they are; t.Id must exist, or Find returns null.
        /// </summary>
        public void modifyTour(tour t)
        {
            using(var db = new DBEntities3())
            {
                var t2 = db.tours.Find(t.Id);
                t2.name = t.name;
                t2.price = t.price;
                t2.st_date = t.st_date;
                t2.end_date = t.end_date;
                db.SaveChanges();
            }
        }
        /// <summary>
        /// Treats the first admins row as the one admin account; throws when the table is empty.
        /// </summary>
        public admin getAdmin()
        {
            admin a;
            using (var db = new DBEntities3())
            {
                a = db.admins.First();
            }
            return a;
        }
        public admin_user getAdminUser()
        {
            admin_user u;
            using(var db = new DBEntities3())
            {
                u = db.admin_user.First();
            }
            return u;
        }
        /// <summary>
        /// Edits the same first admin and admin_user rows that getAdmin and getAdminUser return; of
        /// the login record, only the password changes.
        /// </summary>
        public void modifyAdmin(adminData ad)
        {
            using(var db = new DBEntities3())
            {
                var a = db.admins.First();
                var u = db.admin_user.First();
                a.email = ad.a.email;
                a.address = ad.a.address;
                a.name = ad.a.name;
                a.phno = ad.a.phno;
                u.pwd = ad.u.pwd;
                db.SaveChanges();
            }
        }
    }
}
