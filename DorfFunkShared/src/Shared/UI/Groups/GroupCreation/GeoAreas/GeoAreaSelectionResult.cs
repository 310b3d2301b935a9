/*
 * Holds a geo-area selection result: one main area model plus a list of area id strings.
 */
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
namespace DorfFunkShared.Shared.UI.Groups.GroupCreation.GeoAreas
{
	public class GeoAreaSelectionResult
	{
		public ClientGeoAreaExchangeModel MainGeoArea { get; set; }
		public List<string> GeoAreaIds { get; set; }
	}
}
