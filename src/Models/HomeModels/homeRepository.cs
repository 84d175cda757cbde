/*
 * Declares the home-area repository for iHome; it adds no members of its own.
 */
using LorriRix.Models.HomeModels;
using System.Web;

namespace LorriRix.Models.HomeModels
{
    public class homeRepository : iHome
    {
    }
}
