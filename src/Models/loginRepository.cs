/*
 * Handles sign-up and sign-in against the database. It inserts clients and their users, checks
 * client credentials by username and password, checks the admin password against the single
 * admin_user row, and tells whether a username is already taken. Each method opens its own context
 * and disposes it before returning, and the lookups by id or by credentials throw when nothing
 * matches.
 */
using System;
using System.Linq;

namespace LorriRix.Models
{
    public class loginRepository : ilogin
    {
       
        public void save(client c) {
            using (var db = new DBEntities3())
            {
                db.clients.Add(c);
                db.SaveChanges();
            }
        }
        public void save(client_user u)
        {
            using (var db = new DBEntities3())
            {
                db.client_user.Add(u);
                db.SaveChanges();
            }
        }
        /// <summary>
        /// Reads all users and scans for the first one whose username equals u.username, stopping
        /// there, so the result depends only on that row's password. Example: rows ("ann","a1") and
        /// ("ann","b2") with input ("ann","b2") give false. An unknown username also gives false.
        /// </summary>
        public bool isValid(client_user u)
        {
            bool valid = false;
            bool found = false;
            using (var db = new DBEntities3())
            {
                string username = u.username;
				string pwd = u.pwd;
				var list = db.client_user.ToList();
                for (int i = 0; i < list.Count && !found; i++)
                {
                    if (list[i].username == username)
                    {
                        found = true;
                        if (list[i].pwd == pwd)
                        {
                            valid = true;
                        }
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Checks only u.pwd against the first admin_user row, without consulting u's other fields;
        /// throws when the table is empty.
        /// </summary>
        public bool isValid(admin_user u)
        {
            bool valid = false ;
            using (var db = new DBEntities3())
            {
                var admin = db.admin_user.First();
                if (admin.pwd == u.pwd)
                {
                    valid = true;
                }
            }
            return valid;

        }
        /// <summary>
        /// Returns the user whose username and password both equal c's; throws when none matches.
        /// </summary>
        public client_user getClientUser(client_user c)
        {
            client_user user;
            using (var db = new DBEntities3())
            {
                user = db.client_user.Where(x => x.username == c.username && x.pwd == c.pwd).First();
            }
            return user;
        }
        /// <summary>
        /// Returns true when the name is in use: a matching row gives true, while no match makes
        /// First throw and the catch gives false. An empty or null name also gives true, so it
        /// counts as unavailable.
        /// </summary>
        public bool chekusername(string username)
        {
            bool use = false;
            if (username !="" && username!=null)
            {

                using (var db = new DBEntities3())
                {
                    try
                    {
                        var c = db.client_user.Where(x => x.username == username).First();
                        if (c != null)
                        {
                            use = true;
                        }
                    }
                    catch (Exception)
                    {
                        use = false;
                    }
                }
            }
            else
            {
                use = true;
            }
            return use;

        }
        /// <summary>
        /// Adds the client and its user to the same context so that one SaveChanges stores both.
        /// </summary>
        public void save(client c, client_user u)
        {
            using (var db = new DBEntities3())
            {
                u.info_id = c.id;
                db.clients.Add(c);
                db.client_user.Add(u);
                db.SaveChanges();
            }
        }
        public client getClient(int id) 
        {client c;
            using (var db = new DBEntities3())
            {
               
				// Throws when the id is unknown.
				c = db.clients.Where(x => x.id ==id).First();
            }
			return c;
        
        }
        public tour getTour(int id)
        {
            tour t;
            using (var db = new DBEntities3())
            {
                // Throws when the id is unknown.
                t = db.tours.Where(x => x.Id == id).First();
            }
            return t;
        }


    }
}
