/*
 * Shows the signed-in user's push notification categories as switches in two table sections. One
 * section holds the new-posts category and its subcategories, and the other holds all remaining
 * categories. OnAppearing and the connectivity handler call PrepareSettings, which loads the
 * settings and splits them into postSettings and otherSettings, and then RefreshTableView, which
 * rebuilds every cell from those two lists. Toggling a switch fires
 * NotificationSetting_PropertyChanged, which debounces a change request per category and passes
 * the returned settings to UpdateSettings; that method copies them into the lists and rebuilds the
 * table again. Because the table is always rebuilt from the two lists, a rebuild also throws away
 * any switch state the service has not confirmed.
 */
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Push;
using RENLAVO.PlatformComponents.Service.Push.Exchange.Model;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.PlatformComponents.Authentication;

namespace de.bravavex.vellania.dd.SharedUI.More.Notifications
{
    public partial class NotificationSetting : BaseContentPage
    {
        private const string NewPostsSettingId = "e6e0808d-2be7-492c-baf2-7d131fe281e2";

        /// <summary>
        /// Display position for each category id. Ids not listed here get int.MaxValue and sort
        /// after all listed ones, and in the post group they are left out entirely.
        /// </summary>
        private static readonly Dictionary<string, int> OrderedSettings = new Dictionary<string, int>
        {
            { NewPostsSettingId, 0},
            { "dd181db0-faf8-4ab1-bbb4-b182e7dfb8f4", 1},
            { "a6c2ae40-0537-47b7-be66-624d9967b7c9", 2},

            { "4b151ece-fa2f-4491-8a1f-1fc639158011", 3},
            { "82c68b3b-d57a-4455-bcee-30ba4588c65f", 4},

            { "0b992c91-6f73-47e6-a4f7-8c76601df334", 5},
            { "837aab94-6987-403a-afee-b16101fd3acb", 6},

            { "ce7867c8-c9c7-40fc-af78-05dceeeadd3b", 7},

            { "dbb85f92-2e55-4953-b471-b349f688b8a7", 8},
            { "64b06070-dde9-4fbc-aa28-7afc3a7f59d9", 9},
            { "b1d5acdb-c1d9-42a3-84e7-e08baa817ad7", 10},
            { "9b461767-da5b-47de-9ecc-4c465ce82d64", 11},
            { "5d22c425-d40f-4aa3-8831-5bfd214edaf3", 12},
            { "002cfdc0-8e7b-4ff2-afcb-eea64cc7fdd1", 13},
            { "e350e35b-395a-46a3-86d1-fc6fab4cfac9", 14},
            { "b9e30d93-8a94-439b-8f77-2f2904029b28", 15},
            { "5a5e8187-9fad-4ad9-b38f-238df994e99f", 16},
        };

        /// <summary>
        /// Icon for each category id, filled in from outside this page. A category id with no entry
        /// gets a null icon in its cell.
        /// </summary>
        public static Dictionary<string, string> Icons { get; set; }

        /// <summary>
        /// Settings of the new-posts group and of every other category, as last loaded from or
        /// confirmed by the service. Each rebuild creates its cells from these lists, and each
        /// switch shows the setting's LoudPushEnabled.
        /// </summary>
        private List<ClientPushCategoryUserSetting> postSettings = new List<ClientPushCategoryUserSetting>();
        private List<ClientPushCategoryUserSetting> otherSettings = new List<ClientPushCategoryUserSetting>();
#pragma warning disable IDE0052 // Remove unread private members
        private List<NotificationSettingsTableViewCellModel> offlineModels = new List<NotificationSettingsTableViewCellModel>();
#pragma warning restore IDE0052 // Remove unread private members
        private const int NotificationChangeTimeoutSeconds = 2;
        private ConnectivityChangedEventHandler connectivityChangedHandler;
        /// <summary>
        /// Position the post section had in the table root before it was removed, so that it is put
        /// back at the same place. The value starts at 0.
        /// </summary>
        private int postSectionIndex;

        public NotificationSetting()
        {
            this.InitializeComponent();

            // Reloads after any connectivity change, waiting 1.5 seconds first so the connection
            // can settle; nothing happens if still offline. The handler is attached while the
            // page is shown and removed when it disappears.
            connectivityChangedHandler = async (sender, e) =>
            {
                _ = WaitAndExecuteAsync(1500, async () =>
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        await PrepareSettings();
                        RefreshTableView(true);
                    }
                });
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Removing the handler before adding it keeps a single subscription when the page
            // appears more than once without disappearing in between.
            CrossConnectivity.Current.ConnectivityChanged -= connectivityChangedHandler;
            CrossConnectivity.Current.ConnectivityChanged += connectivityChangedHandler;
            if (!AuthManager.Instance.IsLoggedIn)
            {
                Placeholder.IsVisible = true;
                NotificationTableView.IsVisible = false;

                return;
            }

            Placeholder.IsVisible = false;
            NotificationTableView.IsVisible = true;

            if (CrossConnectivity.Current.IsConnected)
            {
                await PrepareSettings();
                RefreshTableView();

                // RefreshTableView starts the indicator with no timeout, so the first load stops
                // it here.
                TimeoutActivityIndicator.StopActivityIndicator();
            }
            else
            {
                await DisplayAlert("Funkstörung", "Für diese Funktion benötigst du eine Internetverbindung.", "OK");
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            CrossConnectivity.Current.ConnectivityChanged -= connectivityChangedHandler;
        }

        private async Task PrepareSettings()
        {
            try
            {
                // The lists are cleared only after the load returns, so a failed load keeps the
                // previous settings and the table keeps showing them.
                List<ClientPushCategoryUserSetting> pushSettings = await NotificationService.Instance.LoadPushSettingsAsync();
                postSettings.Clear();
                otherSettings.Clear();

                pushSettings.ForEach(s =>
                {
                    // For example, an id at position 3 in OrderedSettings gets OrderValue 3, and
                    // an unknown id gets int.MaxValue.
                    int order = OrderedSettings.ContainsKey(s.Id) ? OrderedSettings[s.Id] : int.MaxValue;
                    s.OrderValue = order;
                    // Only the new-posts category and its direct children go to the post group. A
                    // child of one of those children goes to otherSettings.
                    if (s.Id == NewPostsSettingId || s.ParentPushCategoryId == NewPostsSettingId)
                    {
                        if (OrderedSettings.ContainsKey(s.Id))
                        {
                            postSettings.Add(s);
                        }
                    }
                    else
                    {
                        otherSettings.Add(s);
                    }
                });
            }
            catch (Exception)
            {
                await DisplayAlert("Funkstörung", "Für diese Funktion benötigst du eine Internetverbindung.", "OK");
            }
        }

        private void RefreshTableView(bool delayEnabling = false)
        {
            TimeoutActivityIndicator.StartActivityIndicatorWithoutTimeout();

            // OrderBy is stable, so settings with equal OrderValue, such as several unknown ids,
            // keep the order in which they were loaded.
            postSettings = postSettings.OrderBy(s => s.OrderValue).ToList();
            otherSettings = otherSettings.OrderBy(s => s.OrderValue).ToList();

            // Old cells are dropped here. Each rebuild creates new models and attaches the change
            // handler to those new models.
            PostSection.Clear();
            DefaultSection.Clear();

            List<NotificationSettingsTableViewCellModel> models = new List<NotificationSettingsTableViewCellModel>();
            postSettings.ForEach(s =>
            {
                // A post subcategory is shown only while its parent in postSettings has loud push
                // enabled. If the parent is missing, Find yields null; if the parent is off, it
                // yields false; either way the cell is skipped. For example, switching new posts
                // on makes its children appear after the next rebuild.
                if (s.ParentPushCategoryId != null && postSettings.Find(ps => ps.Id == s.ParentPushCategoryId)?.LoudPushEnabled != true)
                {
                    return;
                }

                string icon = Icons.ContainsKey(s.Id) ? Icons[s.Id] : null;
                NotificationSettingsTableViewCellModel model = new NotificationSettingsTableViewCellModel
                {
                    Active = s.LoudPushEnabled == true,
                    CategoryId = s.Id,
                    Description = s.Description,
                    Icon = icon,
                    Title = s.Name
                };
                NotificationSettingsTableViewCell cell = new NotificationSettingsTableViewCell(model);
                (cell.BindingContext as NotificationSettingsTableViewCellModel).PropertyChanged += NotificationSetting_PropertyChanged;

                models.Add(model);
                PostSection.Add(cell);
            });
            // An empty post section is removed from the table and added back once it has cells.
            if (PostSection.Count == 0)
            {
                if (NotificationTableView.Root.Contains(PostSection))
                {
                    // The index is saved only while the section is still in the table, because
                    // IndexOf would return -1 after it has been removed.
                    postSectionIndex = NotificationTableView.Root.IndexOf(PostSection);
                }
                NotificationTableView.Root.Remove(PostSection);
            }
            else if (!NotificationTableView.Root.Contains(PostSection))
            {
                NotificationTableView.Root.Insert(postSectionIndex, PostSection);
            }

            otherSettings.ForEach(s =>
            {
                // This is the opposite of the post rule. A subcategory here is hidden while its
                // parent is enabled, and it is shown when the parent is off or not in the list.
                if (s.ParentPushCategoryId != null && otherSettings.Find(ps => ps.Id == s.ParentPushCategoryId)?.LoudPushEnabled == true)
                {
                    return;
                }

                string icon = Icons.ContainsKey(s.Id) ? Icons[s.Id] : null;
                NotificationSettingsTableViewCellModel model = new NotificationSettingsTableViewCellModel
                {
                    Active = s.LoudPushEnabled == true,
                    CategoryId = s.Id,
                    Description = s.Description,
                    Icon = icon,
                    Title = s.Name
                };
                NotificationSettingsTableViewCell cell = new NotificationSettingsTableViewCell(model);

                (cell.BindingContext as NotificationSettingsTableViewCellModel).PropertyChanged += NotificationSetting_PropertyChanged;

                models.Add(model);
                DefaultSection.Add(cell);
            });

            // Without delayEnabling the indicator keeps running after the rebuild; OnAppearing
            // stops it itself once this call returns.
            if (delayEnabling)
            {
                Task.Run(async () =>
                {
                    await Task.Delay(TimeSpan.FromSeconds(2));

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        TimeoutActivityIndicator.StopActivityIndicator();
                    });
                });
            }

            offlineModels = models;
        }

        private void NotificationSetting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(NotificationSettingsTableViewCellModel.Active))
            {
                return;
            }

            // While offline, the rebuild sets every switch from the stored lists, which undoes the
            // toggle the user just made. The alert is not awaited, so the rebuild runs
            // immediately.
            if (!CrossConnectivity.Current.IsConnected)
            {
                DisplayAlert("Funkstörung", "Für diese Funktion benötigst du eine Internetverbindung.", "OK");
                RefreshTableView(true);
                return;
            }

            // Rapid toggles of the same setting collapse into one call two seconds after its last
            // change; each setting is debounced separately.
            Debouncer.Debounce(nameof(NotificationSetting_PropertyChanged) + (sender as NotificationSettingsTableViewCellModel)?.CategoryId, async () =>
            {
                Logger.Debug(nameof(NotificationSetting_PropertyChanged));
                if (sender is not NotificationSettingsTableViewCellModel cell)
                {
                    return;
                }

                TimeoutActivityIndicator.StartActivityIndicatorWithoutTimeout();
                // Sends the switch's new state for this category. The reply's settings are what
                // get copied into the lists.
                List<ClientPushCategoryUserSetting> updatedSettings = await NotificationService.Instance.ChangePushSettingAsync(cell.CategoryId, cell.Active);

                // A null or empty reply counts as a failure. Rebuilding from the unchanged lists
                // flips the switch back before the alert appears.
                if (updatedSettings == null || !updatedSettings.Any())
                {
                    RefreshTableView(true);
                    await DisplayAlert("Änderung fehlgeschlagen", "Die Einstellung konnte nicht geändert werden, bitte versuche es später erneut.", "OK");
                }
                else
                {
                    UpdateSettings(updatedSettings, true);
                }

            }, TimeSpan.FromSeconds(NotificationChangeTimeoutSeconds));
        }

        private void UpdateSettings(List<ClientPushCategoryUserSetting> settings, bool delayEnabling = false)
        {
            // Each returned setting updates the entry with the same id in either list. Ids found
            // in neither list are ignored, and no new rows are added.
            settings.ForEach(s =>
            {
                ClientPushCategoryUserSetting found = postSettings.FirstOrDefault(ps => ps.Id == s.Id);
                if (found != null)
                {
                    found.LoudPushEnabled = s.LoudPushEnabled;
                }

                found = otherSettings.FirstOrDefault(ps => ps.Id == s.Id);
                if (found != null)
                {
                    found.LoudPushEnabled = s.LoudPushEnabled;
                }
            });

            // The rebuild changes the table, so it is queued on the main thread, because this can
            // run from the debounced callback.
            Device.BeginInvokeOnMainThread(() =>
            {
                RefreshTableView(delayEnabling);
            });
        }

        /// <summary>
        /// Waits the given number of milliseconds and then runs the action; with a null action it
        /// just ends after the delay. The constructor's async lambda is passed in as an Action, so
        /// this method does not await the work inside it.
        /// </summary>
        protected async Task WaitAndExecuteAsync(int milisec, Action actionToExecute)
        {
            await Task.Delay(milisec);
            actionToExecute?.Invoke();
        }
    }
}
