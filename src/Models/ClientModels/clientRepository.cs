/*
 * Gives the client area reads of a client and a client_user by id, plus an edit that writes both
 * back in one save; each method uses its own short-lived context, and the reads throw when the id
 * is unknown.
 */
using LorriRix.Models.ClientModels;
using System.Linq;

namespace LorriRix.Models.ClientModels
{
    public class clientRepository : iClient
    {
        public client getClient(int id)
        {
            client client;
            using (var db = new DBEntities3())
            {
                client = db.clients.Where(x => x.id == id).First();
            }
            return client;
        }
        public client_user getUserClient(int id)
        {
            client_user user;
            using (var db = new DBEntities3())
            {
                user = db.client_user.Where(x => x.Id == id).First();
            }
            return user;
        }
        /// <summary>
        /// Updates the client's contact fields and the user's info_id and password, leaving the
        /// stored username unchanged.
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
                db.SaveChanges();

            }
        }
    }
}
