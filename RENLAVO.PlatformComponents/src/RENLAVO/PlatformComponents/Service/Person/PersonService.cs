/*
 * Manages the signed-in user's own person record and the block state of other persons. Server
 * calls go through generated API clients, and the returned person is written into Realm by
 * PersistPersonData. The person id and home area id are also copied into
 * PlatformComponentsSettings, which GetOwnPersonFromDB and UserContext read back later. Results
 * reach callers mostly through the PersonFetched, PersonCreated and OnPersonBlocked events rather
 * than return values, and most methods log exceptions and swallow them. An update runs the server
 * update, then address and picture changes, then persistence, and ends with a full re-fetch.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Storage;
using RENLAVO.PlatformComponents.Service.Common;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Service.Common.Model;
using RENLAVO.PlatformComponents.Service.Person.Mapper;
using RENLAVO.PlatformComponents.Service.Person.Model;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using RENLAVO.PlatformComponents.Settings;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Realms;

namespace RENLAVO.PlatformComponents.Service.Person
{

    public class PersonService : BaseService, IPersonService
    {
        private static PersonService _instance;
        public static PersonService Instance
        {
            // The instance is created on the first read of Instance. Because the constructor is
            // private, this getter is the only way to obtain a PersonService.
            get { return _instance ?? (_instance = new PersonService()); }
        }

        private PersonService()
        {
        }


        /// <summary>
        /// Raised after FetchOwnPersonDataAsync, and also when SendUpdatePersonRequestAsync fails,
        /// so one subscriber sees both outcomes. A null Error means success.
        /// </summary>
        public event EventHandler<PersonFetchedEventArgs> PersonFetched;
        public class PersonFetchedEventArgs : EventArgs
        {
            public PersonFetchedEventArgs()
            {
            }

            /// <summary>
            /// Carries the decoded exception from the failed call. The parameterless constructor
            /// leaves Error null, and subscribers read that as success.
            /// </summary>
            public PersonFetchedEventArgs(ErrorResponse error)
            {
                Error = error;
            }

            public ErrorResponse Error { get; set; }
        }


        /// <summary>
        /// Raised once per SendCreatePersonRequestAsync call, with Error set only when the request
        /// or its handling threw.
        /// </summary>
        public event EventHandler<PersonCreatedEventArgs> PersonCreated;
        public class PersonCreatedEventArgs : EventArgs
        {
            public PersonCreatedEventArgs() { }

            public PersonCreatedEventArgs(ErrorResponse error)
            {
                Error = error;
            }

            public ErrorResponse Error { get; set; }
        }

        /// <summary>
        /// Raised through plain Invoke inside the block and unblock try blocks. A handler that
        /// throws is therefore caught and logged there, not passed to the caller.
        /// </summary>
        public event EventHandler<PersonBlockedEventArgs> OnPersonBlocked;

        #region UserContext

        private class UserContext : IUserContext
        {
            /// <summary>
            /// Read on each access, so the mapper always sees the person id stored in settings at
            /// call time, not the id stored when the mapper was built.
            /// </summary>
            public string CurrentUserId => PlatformComponentsSettings.PersonId;
        }

        #endregion UserContext
        // ----------------------------------------------------

        #region Fields

        // --- Person Reference Store ---
        private static readonly IModelMapper<PersonReferenceModel,StoredPersonReference,ClientPersonReference> _personReferenceMapper = new PersonReferenceModelMapper(new UserContext());
        /// <summary>
        /// The mapper is static and shared, while this repository belongs to the singleton
        /// instance. Both are used by the block, unblock and person-reference lookup code.
        /// </summary>
        private readonly IRepository<StoredPersonReference, PersonReferenceModel> _personReferenceRepository = new RealmRepository<StoredPersonReference,PersonReferenceModel>(_personReferenceMapper);

        #endregion Fields

        #region OwnPerson

        /// <summary>
        /// Fetches the own person, persists it, stores its ids and raises PersonFetched. Failures
        /// are reported only through the event's Error, and the task itself completes normally.
        /// </summary>
        public async Task FetchOwnPersonDataAsync()
        {

            using (PerformanceLogger.LogRegion(nameof(FetchOwnPersonDataAsync)))
            {

                // 1. Get the API instance
                var apiInstance = new ParticipantspersonApi();

                try
                {
                    Logger.AlwaysInfo("Fetching own person data");
                    // 2. Make the fetch call and save the response to ClientPerson responseData object
                    ApiResponse<ClientPerson> response;
                    using (PerformanceLogger.LogRegion("GetPersonUsingGETAsyncWithHttpInfo"))
                    {
                        // ConfigureAwait(false) lets the persistence and the PersonFetched
                        // handlers after this line run off the caller's synchronization context.
                        response = await apiInstance.GetPersonUsingGETAsyncWithHttpInfo().ConfigureAwait(false);
                    }
                    Logger.Trace("[FetchOwnPersonData] Response Data: " + response.Data);
                    var responseData = response.Data;
                    // A null Data makes HandleFetchedOwnPerson throw on person.Id. The catch below
                    // turns that into a PersonFetched error.
                    HandleFetchedOwnPerson(responseData);

                    // trigger event
                    using (PerformanceLogger.LogRegion("PersonFetched"))
                    {
                        PersonFetched?.InvokeSafely(this, new PersonFetchedEventArgs());
                    }
                }
                catch (Exception e)
                {
                    // The event is raised before the error is logged, so subscribers are notified
                    // even if logging fails.
                    PersonFetched?.InvokeSafely(this, new PersonFetchedEventArgs(decodeException(e)));
                    Logger.Error("[FetchOwnPersonData] Exception: " + e.Message, e);
                }

            } // end PerformanceLogger
        }

        
        /// <summary>
        /// Persists a fetched or created ClientPerson and stores its id and home area id
        /// in the persisted settings.
        /// </summary>
        /// <param name="person">person</param>
        internal void HandleFetchedOwnPerson(ClientPerson person)
        {

            //set person-pointer
            string personId = person.Id;
            // Both ids are read before persisting, because they are needed for the settings writes
            // below.
            string homeAreaId = person.HomeAreaId;

            PersistPersonData(person);
            // we need to persist this separately so that we always have the id and the home area id even when the user has opted out
            PlatformComponentsSettings.PersonId = personId;
            // These writes run even when PersistPersonData failed, because that method catches and
            // logs its own exceptions.
            PlatformComponentsSettings.HomeGeoAreaId = homeAreaId;

        }

        /// <summary>
        /// Returns null only when no person id is stored yet. If an id is stored but no matching
        /// record exists in Realm, First throws InvalidOperationException.
        /// </summary>
        public ClientPerson GetOwnPersonFromDB()
        {
            ClientPerson ownPerson = null;

            if (PlatformComponentsSettings.PersonId != null)
            {
                ownPerson =
                    BaseDBInstance.RealmInstance.All<ClientPerson>()
                        .First(p => p.Id.Equals(PlatformComponentsSettings.PersonId));
            }

            return ownPerson;
        }

        public ClientPerson GetPersonDataWithID(string id)
        {

            // Looks the person up by primary key and returns null when no object with that id is
            // stored.
            return BaseDBInstance.RealmInstance.Find<ClientPerson>(id);

        }

        public void PersistPersonData(ClientPerson personData)
        {
            using (PerformanceLogger.LogRegion(nameof(PersistPersonData)))
            {

                //use realm-instance
                Realm _newRealm;

                try
                {
                    _newRealm = BaseDBInstance.RealmInstance;
                    // Populating the lists and adding the object both happen inside one write
                    // transaction, so a partial update never becomes visible.
                    _newRealm.Write(() =>
                    {
                        // for some reason, the deserialized person does not populate the RealmLists
                        personData.populateRealmCompatibleListsAndEnums();

                        // The second argument makes Add update an existing object with the same
                        // primary key. A re-fetch therefore replaces the stored person instead of
                        // failing as a duplicate.
                        _newRealm.Add(personData, true);
                    });
                    // Refresh moves this realm instance to the latest version, so reads right
                    // after this call see the write.
                    _newRealm.Refresh();
                }
                catch (Exception e)
                {
                    Logger.Error("[persistPersonData] Exception: " + e.Message, e);
                }

            } //end PerformanceLogger

        }

        /// <summary>
        /// The display name is built as first and last name joined by one space, so "Ana" and "Lee"
        /// give "Ana Lee". The phone number and address may be null.
        /// </summary>
        public async Task SendCreatePersonRequestAsync(string firstName, string lastName, string email, string homeGeoAreaId, string phoneNumber = null, Address address = null)
        {

            // Create person request instance
            var personCreateRequestEvent = new ClientPersonCreateRequest(firstName,
                                                                         lastName,
                                                                         email,
                                                                         firstName + " " + lastName,
                                                                         phoneNumber,
                                                                         address,
                                                                         homeGeoAreaId);

            // Create API instance
            var apiInstance = new ParticipantspersoneventApi();
            
            try
            {
                Logger.AlwaysInfo("Sending create person request");
                // send create person request to the backend
                var response = await apiInstance.OnPersonCreateRequestUsingPOSTAsyncWithHttpInfo(personCreateRequestEvent);

                // PersonCreateResponse data
                var responseData = response.Data;
                // A response without CreatedPerson throws here, before anything is persisted or
                // stored in settings. The catch then raises PersonCreated with an error.
                var createdPersonHomeGeoAreaId = responseData.CreatedPerson.HomeAreaId;
                var createdPersonId = responseData.CreatedPerson.Id;

                // save created person to db
                PersistPersonData(responseData.CreatedPerson);

                Logger.Trace("[SendCreatePersonRequest] Response Data: " + response.Data);


                // The id is stored after persisting, so GetOwnPersonFromDB can find the new record
                // as soon as PersonCreated fires.
                PlatformComponentsSettings.PersonId = createdPersonId;
                PlatformComponentsSettings.HomeGeoAreaId = createdPersonHomeGeoAreaId;

                // Trigger event
                PersonCreated?.InvokeSafely(this, new PersonCreatedEventArgs());
            }
            catch (Exception e)
            {
                Logger.Error("[SendCreatePersonRequest] Exception: " + e.Message, e);
                PersonCreated?.InvokeSafely(this, new PersonCreatedEventArgs(decodeException(e)));
            }
        }


        public async Task SendUpdatePersonRequestAsync(ClientPersonUpdateRequest request,
                                                       Address address = null,
                                                       bool deleteAddress = false,
                                                       Stream profileImageStream = null,
                                                       bool deleteProfileImage = false)
        {

            // When logged out, the method returns with no server call and no event, so
            // PersonFetched subscribers are never notified.
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            var apiInstance = new ParticipantspersoneventApi();

            try
            {
                Logger.Info("Sending update person request");
                var response = await apiInstance.OnPersonUpdateRequestUsingPOSTAsyncWithHttpInfo(request);

                Logger.Trace("[SendUpdatePersonRequest] Response Data: " + response.Data);

                // A response without UpdatedPerson throws on the first address or persistence
                // access below, and the catch reports it through PersonFetched.
                var responseData = response.Data;

                var updatedPerson = responseData.UpdatedPerson;

                // Set default address
                if (!deleteAddress)
                {
                    // SetDefaultAddressAsync logs and swallows its own errors, so the local
                    // address below is changed even if the address-list call failed.
                    if (address != null)
                    {
                        // take care of the address list
                        await SetDefaultAddressAsync(address.Street, address.Zip, address.City, address.Name);
                        // adjust locally
                        if (updatedPerson.Address == null)
                        {
                            //on first participants/person/update after creation, the returned person has no address, set it
                            updatedPerson.Address = new Address()
                            {
                                Street = address.Street,
                                Zip = address.Zip,
                                City = address.City,
                                Name = address.Name,
                            };
                        }
                        else
                        {
                            // Each field is copied onto the existing Address object rather than
                            // replacing it with a new one.
                            updatedPerson.Address.Street = address.Street;
                            updatedPerson.Address.Zip = address.Zip;
                            updatedPerson.Address.City = address.City;
                            updatedPerson.Address.Name = address.Name;
                        }
                    }
                }
                else
                {
                    // The local address is cleared regardless of whether the server delete
                    // succeeded, since DeleteDefaultAddressAsync does not report failures.
                    await DeleteDefaultAddressAsync();
                    updatedPerson.Address = null;
                }

                // Set profile image
                if (!deleteProfileImage)
                {
                    // deleteProfileImage takes precedence over a supplied stream, and a null
                    // stream with no delete leaves the picture as it is.
                    if (profileImageStream != null)
                    {
                        await UploadProfilePictureAsync(profileImageStream);
                    }
                }
                else
                {
                    await DeleteProfilePictureAsync();
                }

                // persist updated person data
                PersistPersonData(updatedPerson);

                // The re-fetch upserts the server's current person over the data persisted above
                // and raises PersonFetched. If the re-fetch fails, the locally adjusted person
                // stays stored.
                await FetchOwnPersonDataAsync();
            }
            catch (Exception e)
            {
                Logger.Error("[SendUpdatePersonRequest] Exception: " + e.Message, e);
                // An update failure uses PersonFetched for its error, because no separate update
                // event exists.
                PersonFetched?.InvokeSafely(this, new PersonFetchedEventArgs(decodeException(e)));
            }
        }

        public async Task DeletePersonAsync()
        {

            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            ISharedDataprivacyApi apiInstance = new SharedDataprivacyApi();

            try
            {
                //response object UserProfile is unnecessary
                 await apiInstance.DeletePersonUsingDELETE1AsyncWithHttpInfo();

                // Logout runs only after the delete call returns. If the delete throws, the user
                // stays logged in and only a log entry remains.
                AuthManager.Instance.Logout();
            }
            catch (Exception e)
            {
                Logger.Error("[PersonService.DeletePerson] Exception: " + e.Message, e);
            }
        }

        #endregion OwnPerson

        #region DefaultAddress

        /// <summary>
        /// Registers the address as the default entry of the person's address list. It returns
        /// quietly when logged out or when the call fails.
        /// </summary>
        private async Task SetDefaultAddressAsync(string street, string zip, string city, string name)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            var address = new Address()
            {
                City = city,
                Street = street,
                Zip = zip,
                Name = name,
            };

            // The Address is wrapped in a list entry, because the address-list endpoint expects
            // that wrapper rather than a bare address.
            var clientAddressListEntry = new ClientAddressListEntry(address);
            var apiInstance = new ParticipantspersonaddresslistApi();

            try
            {
                var result = await apiInstance.AddDefaultAddressListEntryUsingPOSTAsyncWithHttpInfo(clientAddressListEntry);
                Logger.Trace("[setDefaultAddress] response data: " + result.Data);
            }
            catch (Exception e)
            {
                Logger.Error("[setDefaultAddress] Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Removes the default address-list entry. As with setting it, failures are only logged and
        /// the caller cannot tell whether it worked.
        /// </summary>
        private async Task DeleteDefaultAddressAsync()
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            var apiInstance = new ParticipantspersonaddresslistApi();

            try
            {
                var result = await apiInstance.DeleteDefaultAddressListEntryUsingDELETEAsyncWithHttpInfo();
                Logger.Debug("[DeleteDefaultAddress] response data: " + result.Data);
            }
            catch (Exception e)
            {
                Logger.Error("[DeleteDefaultAddress] Exception: " + e.Message, e);
            }
        }

        #endregion DefaultAddress
        // ----------------------------------------------------

        #region ProfilePicture

        public async Task UploadProfilePictureAsync(Stream profileImageStream)
        {
            // The URL is built by plain string concatenation with no separator added, so BaseUrl
            // must already end with one for the path to join correctly.
            string baseUrl = ApiClient.BaseUrl;
            string uploadUrl = "person/picture";

            // resulting url looks like this: %BaseUrl%/participants/person/picture
            string url = baseUrl + uploadUrl;

            using (var client = new HttpClient())
            {
                try
                {
                    // Unlike the generated API clients, this raw HttpClient needs the bearer token
                    // and the appVariantIdentifier header set by hand on each request.
                    client.DefaultRequestHeaders.Authorization =
                        new AuthenticationHeaderValue("Bearer", AuthManager.AccessToken);
                    client.DefaultRequestHeaders.Add("appVariantIdentifier", ApiClient.AppVariantId);

                    var formData = new MultipartFormDataContent();

                    // The whole stream is read into memory as one byte array before sending.
                    var imageContent = new ByteArrayContent(ApiClient.ReadAsBytes(profileImageStream));
                    // The multipart part is always named "file" with the file name "file.jpg",
                    // whatever format the stream actually holds.
                    formData.Add(imageContent, "file", "file.jpg");

                    // Only exceptions reach the catch. An HTTP error status returns normally, and
                    // it is logged at Trace level at most.
                    var response = await client.PostAsync(url, formData);

                    Logger.Trace("[UploadProfilePicture] RESPONSE DATA: " + response.Content);
                }
                catch (Exception e)
                {

                    Logger.Error("UploadProfilePicture Exception:" + e.Message, e);

                }
            }
        }

        public async Task DeleteProfilePictureAsync()
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            var apiInstance = new ParticipantspersonApi();
            try
            {
                // Deletes the own profile picture on the server. The local person record keeps its
                // old data until the next fetch.
                var response = await apiInstance.DeleteProfilePictureUsingDELETEAsyncWithHttpInfo();
                var responseData = response.Data;
                Logger.Trace("[DeleteProfilePicture] Response Data: " + responseData);
            }

            catch (Exception e)
            {
                Logger.Error("[DeleteProfilePicture] Exception: " + e.Message, e);
            }

        }

        #endregion ProfilePicture


        /// <summary>
        /// Revokes all refresh tokens on the server, then logs out locally. The local logout runs
        /// even when the revoke call failed, but not when the user is already logged out.
        /// </summary>
        public async Task LogoutFromAllAsync()
        {

            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            var apiInstance = new OauthApi();

            try
            {
                await apiInstance.RevokeAllRefreshTokensUsingPOSTAsyncWithHttpInfo();
            }
            catch (Exception e)
            {
                Logger.Error("[logoutFromAll] Exception: " + e.Message, e);
            }
            AuthManager.Instance.Logout();
        }

        #region Filter

        /// <summary>
        /// Block another person
        /// </summary>
        /// <param name="personId">person's id to block</param>
        public async Task BlockPersonAsync(string personId)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            var apiInstance = new FilterFlagBlockPersonEventsApi();
            var request = new ClientPersonBlockRequest(personId);
            try
            {
                await apiInstance.PersonBlockRequestUsingPOSTAsyncWithHttpInfo(request);
                await UpdateStoredPersonReferenceAsync(personId, FilterStatus.Blocked);
                NotifyPersonBlocked(personId, true);
            }
            catch (Exception e)
            {
                Logger.Error("[PersonService.BlockPerson] Exception: " + e.Message, e);
            }
        }

        private void NotifyPersonBlocked(string personId, bool blocked)
        {
            // The second argument tells subscribers whether the person is now blocked (true) or
            // unblocked (false).
            OnPersonBlocked?.Invoke(this, new PersonBlockedEventArgs(personId, blocked));
        }

        /// <summary>
        /// Unblock another person
        /// </summary>
        /// <param name="personId">person's id to unblock</param>
        public async Task UnblockPersonAsync(string personId)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            var request = new ClientPersonUnBlockRequest(personId);
            var apiInstance = new FilterFlagBlockPersonEventsApi();
            try
            {
                await apiInstance.PersonUnBlockRequestUsingPOSTAsyncWithHttpInfo(request);
                // Unblocking resets the stored filter status to None rather than removing the
                // reference.
                await UpdateStoredPersonReferenceAsync(personId, FilterStatus.None);
                NotifyPersonBlocked(personId, false);
            }
            catch (Exception e)
            {
                Logger.Error("[PersonService.UnblockPerson] Exception: " + e.Message, e);
            }
        }

        private async Task<PersonReferenceModel> UpdateStoredPersonReferenceAsync(string personId, FilterStatus filterStatus) 
        {
            // The enum is stored as its int value on the reference whose primary key is personId.
            return await _personReferenceRepository.UpdateDataByPrimaryKeyAsync(personId, (personRef) => { personRef.FilterStatus = (int)filterStatus; }).ConfigureAwait(false);
        }

        /// <summary>
        /// Reads the person reference from local cache or fetches it.
        /// </summary>
        /// <param name="personId"></param>
        /// <returns></returns>
        public PersonReferenceModel GetPersonReference(string personId)
        {
            // The local repository is checked first. The Realm lookup below serves as the fallback
            // for persons without a stored reference.
            PersonReferenceModel person = _personReferenceRepository.ReadOptionalObjectByPrimaryKey(personId);
            // it isn't stored, probably because it's the own user, and therefore not the visible person
            if (person == null)
            {
                // The Realm instance obtained here is disposed when this block ends.
                using (var realm = BaseDBInstance.RealmInstance)
                {
                    ClientPersonReference serverModel = realm.Find<ClientPersonReference>(personId);
                    // The server model is converted in two steps, server to storage and then
                    // storage to service, using the same mapper as the repository.
                    var storedPersonReference = _personReferenceMapper.ToOptionalStorageModel(serverModel);
                    person = _personReferenceMapper.ToOptionalServiceModel(storedPersonReference);
                }
            }

            //it has to be there by now
            if (person == null)
            {
                // When neither the repository nor Realm holds the id, the method throws instead of
                // returning null, so callers never receive null.
                throw new ObjectNotFoundException(typeof(PersonReferenceModel), personId);
            }

            return person;
        }

        #endregion Filter

    } // class
} //ns
