using System.Collections.Generic;
using Plugin.Media.Abstractions;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.Registration
{
    /// <summary>
    /// What a person enters while registering, carried from RegisterContentPage through the home
    /// area and area subscription pages to the terms page: name, email, profile picture, home
    /// area and the ids of the areas they follow.
    /// </summary>
    public class RegistrationInformation
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// The profile photo taken or picked on RegisterContentPage; null when none was chosen.
        /// </summary>
        public MediaFile Picture { get; set; }

        public ClientGeoAreaExchangeModel HomeGeoArea { get; set; }

        public List<string> SelectedGeoAreaIds { get; set; }
    }
}
