using RENLAVO.PlatformComponents.Service;
using static DorfFunkShared.Services.Organization.Exchange.Model.ClientOrganization;
using IO.Swagger.Model;

namespace DorfFunkShared.Shared.Service
{
	/// <summary>
	/// Service that handles person reference values;
	/// 
	/// PersonReferences are used to display the name and profile picture of a user
	/// which is saved on the post entity when a user creates a new post.
	/// If a user doesn't create a post, their person reference wouldn't be accessible,
	/// that's why we'll also fetch and store all person references with each refresh from api.
	/// </summary>
	public class PersonReferenceService
    {
		private static PersonReferenceService _instance;

		public static PersonReferenceService Instance => _instance ?? (_instance = new PersonReferenceService());
		private PersonReferenceService()
		{
		}

        /// <summary>
        /// Returns null for a null id or when no stored reference has that id.
        /// </summary>
        public ClientPersonReference GetPersonReference(string personReferenceId)
        {
			if (personReferenceId != null)
			{
				// Find looks the object up by its primary key.
				return BaseDBInstance.RealmInstance.Find<ClientPersonReference>(personReferenceId);
			}
			return null;
		}
	}
}
