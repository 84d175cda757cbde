/*
 * Login and sign-up contract: save a client, a user or both, check client or admin credentials,
 * find a user by credentials, test whether a username is taken, and read a client or tour by id.
 */
namespace LorriRix.Models
{
    
    public interface ilogin
    {
        void save(client c);
        void save(client_user u);
        void save(client c, client_user u);
        bool isValid(client_user u);
        bool isValid(admin_user u);
        client_user getClientUser(client_user c);
        bool chekusername(string username);
        client getClient(int id);
        tour getTour(int id);
    }
}
