/*
 * Returns every place row as a list that is loaded before the context is disposed, so callers can
 * use it after the call.
 */
using System.Collections.Generic;
using System.Linq;

namespace LorriRix.Models.PlaceModels
{
    public class placeRepository:iPlace
    {
		public List<place> getPlaces()
		{
			List<place> list = new List<place>();
			using (var db = new DBEntities3())
			{
				list = db.places.ToList();
			}
			return list;
		}
        
    }
}
