/*
 * Client-area contract: look up a client or its user by id and save edits to both.
 */
namespace LorriRix.Models.ClientModels
{
    public interface iClient
    {
        client getClient(int id);
        client_user getUserClient(int id);
        void modify(dataClass dc);
    }
}
