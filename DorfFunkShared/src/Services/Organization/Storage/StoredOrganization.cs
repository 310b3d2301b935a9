/*
 * Realm persistence model for one organization, written out as an explicitly woven RealmObject.
 * Each property works in two modes: while the instance is unmanaged it reads and writes a private
 * backing field, and once it is managed it reads and writes through the Realm accessors. The
 * nested RealmHelper creates instances, copies the unmanaged backing values into the Realm when
 * the object is added, and reports Id as the primary key. The list properties cache their list in
 * the backing field, and CopyToRealm depends on resetting that cache.
 */
using System.Collections.Generic;
using DorfFunkShared.Services.Common.Storage.Model;
using Realms;
using Realms.Weaving;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;

namespace DorfFunkShared.Services.Organization.Storage
{
    /// <summary>
    /// Woven tells Realm to use the nested RealmHelper for instance creation, copying and
    /// primary-key lookup. Preserve keeps the members for reflection-based access.
    /// </summary>
    [Realms.Preserve(AllMembers = true)]
    [Woven(typeof(StoredOrganization.RealmHelper))]
    public sealed class StoredOrganization : RealmObject, IIdentifiable
    {
        /// <summary>
        /// Hold values only while the object is unmanaged. For the three list properties the fields
        /// also cache whichever list the getter last created or fetched.
        /// </summary>
        private string _Id;
        private StoredAddress _Address;
        private string _Description;
        private IList<StoredMediaItem> _DetailImages;
        private string _EmailAddress;
        private string _Facts;
        private string _LocationDescription;
        private StoredMediaItem _LogoImage;
        private string _Name;
        private StoredMediaItem _OverviewImage;
        private string _Phone;
        private string _Url;
        private IList<StoredOrganizationPerson> _OrganizationPersons;
        private IList<string> _Tags;

        /// <summary>
        /// CreateInstance calls this constructor; a new instance starts unmanaged, so all
        /// properties use the backing fields.
        /// </summary>
        [Realms.Preserve]
        public StoredOrganization()
        {
        }
        
        /// <summary>
        /// Exchange-wide unique id.
        /// </summary>
        [PrimaryKey, Realms.Preserve, WovenProperty]
        public string Id
        {
            // An unmanaged set also raises PropertyChanged. A managed set goes through
            // SetStringValueUnique because Id is the primary key.
            get { return IsManaged ? GetStringValue(nameof(Id)) : _Id; }
            set
            {
                if (!IsManaged)
                {
                    _Id = value;
                    RaisePropertyChanged(nameof(Id));
                }
                else
                {
                    SetStringValueUnique(nameof(Id), value);
                }
            }
        }

        [Realms.Preserve, WovenProperty]
        public StoredAddress Address
        {
            // A link to another Realm object; CopyToRealm adds the address to the Realm before
            // this link is assigned.
            get { return IsManaged ? GetObjectValue<StoredAddress>(nameof(Address)) : _Address; }
            set
            {
                if (!IsManaged)
                {
                    _Address = value;
                    RaisePropertyChanged(nameof(Address));
                }
                else
                {
                    SetObjectValue(nameof(Address), value);
                }
            }
        }

        [Realms.Preserve, WovenProperty]
        public string Description
        {
            get { return IsManaged ? GetStringValue(nameof(Description)) : _Description; }
            set
            {
                if (!IsManaged)
                {
                    _Description = value;
                    RaisePropertyChanged(nameof(Description));
                }
                else
                {
                    SetStringValue(nameof(Description), value);
                }
            }
        }

        [Realms.Preserve, WovenProperty]
        public IList<StoredMediaItem> DetailImages
        {
            // Has no setter: callers change the returned list in place. Unmanaged, the first read
            // creates and caches a plain List; managed, it caches the Realm list, which is why
            // CopyToRealm nulls the field first.
            get { return _DetailImages ?? (_DetailImages = IsManaged ? GetListValue<StoredMediaItem>(nameof(DetailImages)) : new List<StoredMediaItem>()); }
        }

        [Realms.Preserve, WovenProperty]
        public string EmailAddress
        {
            get { return IsManaged ? GetStringValue(nameof(EmailAddress)) : _EmailAddress; }
            set
            {
                if (!IsManaged)
                {
                    _EmailAddress = value;
                    RaisePropertyChanged(nameof(EmailAddress));
                }
                else
                {
                    SetStringValue(nameof(EmailAddress), value);
                }
            }
        }

        [Realms.Preserve, WovenProperty]
        public string Facts
        {
            get { return IsManaged ? GetStringValue(nameof(Facts)) : _Facts; }
            set
            {
                if (!IsManaged)
                {
                    _Facts = value;
                    RaisePropertyChanged(nameof(Facts));
                }
                else
                {
                    SetStringValue(nameof(Facts), value);
                }
            }
        }

        [Realms.Preserve, WovenProperty]
        public string LocationDescription
        {
            get { return IsManaged ? GetStringValue(nameof(LocationDescription)) : _LocationDescription; }
            set
            {
                if (!IsManaged)
                {
                    _LocationDescription = value;
                    RaisePropertyChanged(nameof(LocationDescription));
                }
                else
                {
                    SetStringValue(nameof(LocationDescription), value);
                }
            }
        }

        [Realms.Preserve, WovenProperty]
        public StoredMediaItem LogoImage
        {
            get { return IsManaged ? GetObjectValue<StoredMediaItem>(nameof(LogoImage)) : _LogoImage; }
            set
            {
                if (!IsManaged)
                {
                    _LogoImage = value;
                    RaisePropertyChanged(nameof(LogoImage));
                }
                else
                {
                    SetObjectValue(nameof(LogoImage), value);
                }
            }
        }

        [Realms.Preserve, WovenProperty]
        public string Name
        {
            get { return IsManaged ? GetStringValue(nameof(Name)) : _Name; }
            set
            {
                if (!IsManaged)
                {
                    _Name = value;
                    RaisePropertyChanged(nameof(Name));
                }
                else
                {
                    SetStringValue(nameof(Name), value);
                }
            }
        }

        [Realms.Preserve, WovenProperty]
        public StoredMediaItem OverviewImage
        {
            get { return IsManaged ? GetObjectValue<StoredMediaItem>(nameof(OverviewImage)) : _OverviewImage; }
            set
            {
                if (!IsManaged)
                {
                    _OverviewImage = value;
                    RaisePropertyChanged(nameof(OverviewImage));
                }
                else
                {
                    SetObjectValue(nameof(OverviewImage), value);
                }
            }
        }

        [Realms.Preserve, WovenProperty]
        public string Phone
        {
            get { return IsManaged ? GetStringValue(nameof(Phone)) : _Phone; }
            set
            {
                if (!IsManaged)
                {
                    _Phone = value;
                    RaisePropertyChanged(nameof(Phone));
                }
                else
                {
                    SetStringValue(nameof(Phone), value);
                }
            }
        }

        [Realms.Preserve, WovenProperty]
        public string Url
        {
            get { return IsManaged ? GetStringValue(nameof(Url)) : _Url; }
            set
            {
                if (!IsManaged)
                {
                    _Url = value;
                    RaisePropertyChanged(nameof(Url));
                }
                else
                {
                    SetStringValue(nameof(Url), value);
                }
            }
        }

        [Realms.Preserve, WovenProperty]
        public IList<StoredOrganizationPerson> OrganizationPersons
        {
            // Follows the same lazy, cached pattern as DetailImages.
            get { return _OrganizationPersons ?? (_OrganizationPersons = IsManaged ? GetListValue<StoredOrganizationPerson>(nameof(OrganizationPersons)) : new List<StoredOrganizationPerson>()); }
        }

        [Realms.Preserve, WovenProperty]
        public IList<string> Tags
        {
            // The same lazy, cached pattern again; the list holds plain strings, so CopyToRealm
            // adds no separate Realm objects for it.
            get { return _Tags ?? (_Tags = IsManaged ? GetListValue<string>(nameof(Tags)) : new List<string>()); }
        }

        /// <summary>
        /// Created by Realm through the Woven attribute; it is stateless and acts only on the
        /// instance passed in.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Realms.Preserve]
            public RealmHelper()
            {
            }

            /// <summary>
            /// Returns an unmanaged, empty organization for Realm to fill.
            /// </summary>
            public RealmObject CreateInstance()
            {
                return new StoredOrganization();
            }

            [Realms.Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var organization = (StoredOrganization)instance;

                // Object links are not covered by skipDefaults: the setter always runs, so a null
                // field writes a null link. A non-null address is first added to the Realm, with
                // update passed on.
                if (organization._Address != null)
                {
                    organization.Realm.Add(organization._Address, update);
                }
                organization.Address = organization._Address;

                // For example, with skipDefaults true and _Description null, the stored
                // Description is left as it is; with skipDefaults false it is written as null.
                if (!skipDefaults || organization._Description != null)
                {
                    organization.Description = organization._Description;
                }

                // The unmanaged list is kept in a local and the cache field is cleared, so the
                // next DetailImages read fetches the managed Realm list instead of returning the
                // plain list.
                if (!skipDefaults || organization._DetailImages != null)
                {
                    IList<StoredMediaItem> detailImages = organization._DetailImages;
                    organization._DetailImages = null;
                    if (!skipDefaults)
                    {
                        // Only a full copy empties the managed list; with skipDefaults the items
                        // are appended to what the list already holds.
                        organization.DetailImages.Clear();
                    }
                    if (detailImages != null)
                    {
                        foreach (StoredMediaItem detailImage in detailImages)
                        {
                            // Each image is added to the Realm, with update passed on, before it
                            // is linked into the list.
                            organization.Realm.Add(detailImage, update);
                            organization.DetailImages.Add(detailImage);
                        }
                    }
                }

                if (!skipDefaults || organization._EmailAddress != null)
                {
                    organization.EmailAddress = organization._EmailAddress;
                }

                if (!skipDefaults || organization._Facts != null)
                {
                    organization.Facts = organization._Facts;
                }

                if (!skipDefaults || organization._LocationDescription != null)
                {
                    organization.LocationDescription = organization._LocationDescription;
                }

                // LogoImage and OverviewImage below follow the same add-then-link pattern as
                // Address, including writing null when the field is null.
                if (organization._LogoImage != null)
                {
                    organization.Realm.Add(organization._LogoImage, update);
                }
                organization.LogoImage = organization._LogoImage;

                if (!skipDefaults || organization._Name != null)
                {
                    organization.Name = organization._Name;
                }

                if (organization._OverviewImage != null)
                {
                    organization.Realm.Add(organization._OverviewImage, update);
                }
                organization.OverviewImage = organization._OverviewImage;

                if (!skipDefaults || organization._Phone != null)
                {
                    organization.Phone = organization._Phone;
                }

                if (!skipDefaults || organization._Url != null)
                {
                    organization.Url = organization._Url;
                }

                // The same capture, reset, clear and add sequence as DetailImages, applied to the
                // person list.
                if (!skipDefaults || organization._OrganizationPersons != null)
                {
                    IList<StoredOrganizationPerson> organizationPersons = organization._OrganizationPersons;
                    organization._OrganizationPersons = null;
                    if (!skipDefaults)
                    {
                        organization.OrganizationPersons.Clear();
                    }
                    if (organizationPersons != null)
                    {
                        foreach (StoredOrganizationPerson organizationPerson in organizationPersons)
                        {
                            organization.Realm.Add(organizationPerson, update);
                            organization.OrganizationPersons.Add(organizationPerson);
                        }
                    }
                }

                // The same sequence for tags, except that strings are appended directly without
                // Realm.Add.
                if (!skipDefaults || organization._Tags != null)
                {
                    IList<string> tags = organization._Tags;
                    organization._Tags = null;
                    if (!skipDefaults)
                    {
                        organization.Tags.Clear();
                    }
                    if (tags != null)
                    {
                        foreach (string tag in tags)
                        {
                            organization.Tags.Add(tag);
                        }
                    }
                }
            }

            [Realms.Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                value = ((StoredOrganization)instance).Id;
                return true;
            }
        }
    }
}
