using System.Runtime.Serialization;
using Realms;

namespace IO.Swagger.Model
{
    /// <summary>
    /// An address as the organization and convenience endpoints send it: the platform's
    /// <see cref="Address"/> (name, street, zip, city, position) with the id the server gives it.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    public class ClientAddress : Address
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAddress" /> class.
        /// </summary>
        [Preserve]
        public ClientAddress()
        {
        }

        /// <summary>
        /// The address id.
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        [Ignored]
        public string Id { get; set; }
    }
}
