namespace DorfFunkShared.Shared.UI.Organizations
{
    public partial class OrganizationDetailPage
    {
        private sealed partial class PersonTemplate
        {
            /// <summary>
            /// The page whose handlers and resources the person template uses.
            /// </summary>
            private readonly OrganizationDetailPage root;

            internal PersonTemplate(OrganizationDetailPage root)
            {
                this.root = root;
            }
        }
    }
}
