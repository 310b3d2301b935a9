/*
 * Fetches the user's score account from the server, stores it in Realm, and reports the result
 * through the accountUpdated handler on the UI thread. Reading goes through
 * fetchAccountDataFromDB, which rebuilds each stored account's entries and returns only the first
 * one. The balance fetch is separate: it only logs the number it gets back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Realms;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedComponents.Service
{
    public class ScoreAccountService : BaseService
    {
        private static ScoreAccountService _instance;
        public static ScoreAccountService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ScoreAccountService();
                }

                return _instance;
            }
        }

        /// <summary>
        /// The event payload: Error is null on success and holds the decoded server error on
        /// failure.
        /// </summary>
        public class AccountUpdated
        {
            public AccountUpdated()
            {
            }

            public AccountUpdated(ErrorResponse error)
            {
                Error = error;
            }

            public ErrorResponse Error { get; set; }
        }

        /// <summary>
        /// This is a public delegate field rather than an event, so any caller can overwrite or
        /// invoke it. It is raised only from fetchAccountDataAsync, always through the main thread.
        /// </summary>
        public EventHandler<AccountUpdated> accountUpdated;

        private ScoreAccountService()
        {

        }

        public async Task fetchAccountDataAsync()
        {
            // A logged-out user gets neither a request nor a callback, so subscribers must not
            // wait for accountUpdated in that case.
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }
            
            ScoreaccountApi api = new ScoreaccountApi();            
            ClientAccount respList = null;
            try
            {
                ApiResponse<ClientAccount> response = await
                    api.GetAccountUsingGET7AsyncWithHttpInfo();
                respList = response.Data;
                // The data is persisted before subscribers are notified, so a handler that reads
                // fetchAccountDataFromDB sees the new account. If persisting fails, the catch
                // raises the handler with an error instead.
                persistAccountData(respList);
                Logger.Trace("[fetchAccountData] Response Data: " + respList);
                Device.BeginInvokeOnMainThread(() =>
                {
                    accountUpdated?.Invoke(this, new AccountUpdated());
                });
            }
            catch (Exception exception)
            {
                Logger.Error("[fetchAccountData] Exception: " + exception.Message, exception);
                Device.BeginInvokeOnMainThread(() =>
                {
                    accountUpdated?.Invoke(this, new AccountUpdated(decodeException(exception)));
                });
            }
        }

        public void persistAccountData(ClientAccount accountData)
        {
            Realm _newRealm = BaseDBInstance.RealmInstance;

            _newRealm.Write(() =>
            {
                // The list and enum conversion runs inside the write transaction, just before the
                // upsert. Passing true to Add replaces an existing account that has the same
                // primary key.
                accountData.populateRealmCompatibleListsAndEnums();
                _newRealm.Add(accountData,true);
            });
            _newRealm.Refresh();
        }

        public async Task fetchAccountBalanceDataAsync()
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }
            
            ScoreaccountApi api = new ScoreaccountApi();
            int? respList = 0;
            try
            {
                ApiResponse<int?> response = await
                    api.GetBalanceForPersonUsingGET7AsyncWithHttpInfo();
                // The balance is only written to the trace log: it is not stored or returned, and
                // no handler is raised, not even when the call fails.
                respList = response.Data;
                Logger.Trace("[fetchAccountBalanceData] Response Data: " + respList);                
            }
            catch (Exception exception)
            {
                Logger.Error("[fetchAccountBalanceData] Exception: " + exception.Message, exception);
            }            
        }

        public ClientAccount fetchAccountDataFromDB()
        {
            
            IQueryable<ClientAccount> results = BaseDBInstance.RealmInstance.All<ClientAccount>();
            List<ClientAccount> listAccount = new List<ClientAccount>();
            foreach (ClientAccount account in results)
            {
                // Entries are rebuilt for every stored account, even though only the first one is
                // returned.
                account.repopulateEntriesFromRealmList();
                listAccount.Add(account);
            }
            Logger.Debug("[SIZE OF DB ACCOUNT DATA LIST FETCHED] : " + listAccount.Count);
            // If Realm holds no account, this returns null; otherwise it returns the first account
            // in Realm's enumeration order.
            if (listAccount != null && listAccount.Count > 0)
            {
                return listAccount[0];
            }
            return null;
        }
    }
}
