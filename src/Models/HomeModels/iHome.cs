/*
 * Declares an empty interface that has no members to implement.
 */
namespace LorriRix.Models.HomeModels
{
    public interface iHome
    {
    }
}
