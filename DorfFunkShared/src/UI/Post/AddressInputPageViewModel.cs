using System;

namespace DorfFunkShared.UI.Post
{
    /// <summary>
    /// The address a person types on AddressInputPage.
    /// </summary>
    public class AddressInputPageViewModel
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
    }

    /// <summary>
    /// The address AddressInputPage hands back once all its fields are filled.
    /// </summary>
    public class AddressChangedEventArgs : EventArgs
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
    }
}
