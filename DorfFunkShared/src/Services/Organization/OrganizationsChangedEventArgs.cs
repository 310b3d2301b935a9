/*
 * Wraps a change set of organization models in the shared objects-changed event argument type and
 * only passes the change set on to the base constructor.
 */
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Organization.Model;

namespace DorfFunkShared.Services.Organization
{
    public sealed class OrganizationsChangedEventArgs : ObjectsChangedEventArgs<OrganizationModel>
    {
        public OrganizationsChangedEventArgs(ChangeSet<OrganizationModel> changeSet) : base(changeSet)
        {
        }
    }
}
