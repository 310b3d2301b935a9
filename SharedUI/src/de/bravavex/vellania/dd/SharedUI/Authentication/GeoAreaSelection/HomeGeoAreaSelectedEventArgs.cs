/*
 * Carries the home geo area the user picked as event data.
 */
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using System;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    public class HomeGeoAreaSelectedEventArgs : EventArgs
    {
        public ClientGeoAreaExchangeModel HomeGeoArea { get; set; }
    }
}
