/*
 * Builds a developer diagnostics page: the constructor fills fixed information cells (user, home
 * geo area, version, backend, permissions) and adds the app-supplied information and action cells,
 * and the tap handlers push the log, performance log and feature pages. Device details come from
 * CheckVersionHelper through wrappers that fall back to "Unknown" and log on any exception.
 * AppSpecificItems and AppSpecificInformationItems are static, so they must be assigned before the
 * page is constructed, because they are read only in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Forms;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using RENLAVO.AppComponents;
using IO.Swagger.Client;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Settings;
using de.bravavex.vellania.dd.SharedUI.More.DeveloperView.Features;
using SharedUI.More.DeveloperView;

namespace de.bravavex.vellania.dd.SharedUI.More.DeveloperView
{
    public partial class DeveloperViewPage : BaseContentPage
    {
        /// <summary>
        /// Each entry becomes a tappable text cell that runs its ClickAction; null or empty adds
        /// nothing.
        /// </summary>
        public static List<DeveloperViewItem> AppSpecificItems { get; set; }
        /// <summary>
        /// Each entry becomes an information cell in AppSpecificSection, placed before the
        /// AppSpecificItems cells.
        /// </summary>
        public static List<InformationCellViewModel> AppSpecificInformationItems { get; set; }

        /// <summary>
        /// Filled by GetPermissions with one "name permission: status" line per permission,
        /// separated by newlines; stays empty if any check throws.
        /// </summary>
        private String permissions = "";

        public DeveloperViewPage()
        {
            InitializeComponent();
            LogCell.BindingContext = new MoreTableViewCellModel { CellLabel = "Current Logs"};
            PerformanceLogCell.BindingContext = new MoreTableViewCellModel { CellLabel = "Performance Logs" };
            FeaturesCell.BindingContext = new MoreTableViewCellModel { CellLabel = "Features" };

            // GetPermissions is async void and is not awaited, so the constructor continues once
            // the first permission check yields.
            GetPermissions();

            var user = PersonService.Instance.GetOwnPersonFromDB();
            
            // A null user shows the same fallback text in both the ID and the current-user cells.
            var userIdInformation = new InformationCellViewModel { Name = "User ID: ", Detail = user != null ? user.Id : "No User Logged In."};
            var userInformation = new InformationCellViewModel { Name = "Current user: ", Detail = user != null ? user.FirstName + "\n" + user.LastName + "\n" + user.Email : "No User Logged In." };
            var communityIdInformation  = new InformationCellViewModel { Name = "Home Geo Area ID: ", Detail = PlatformComponentsSettings.HomeGeoAreaId };
            var appVersionInformation = new InformationCellViewModel { Name = "Version: ", Detail = GetVersion() };
            var backendInformation  = new InformationCellViewModel { Name = "Backend: ", Detail = GetBackend() };
            // Detail receives the field's value at the moment this line runs and is not read again
            // afterwards.
            var currentPermissionsInformation = new InformationCellViewModel { Name = "Current Permissions: ", Detail = permissions };

            // 110 fits the three-line name, name and email text; 60 fits the single fallback line.
            CurrentUser.Height = user != null ? 110 : 60;

            UserId.BindingContext = userIdInformation;
            CurrentUser.BindingContext = userInformation;
            Version.BindingContext = appVersionInformation;
            Backend.BindingContext = backendInformation;
            CommunityId.BindingContext = communityIdInformation;
            CurrentPermissions.BindingContext = currentPermissionsInformation;

            // The "?." and "== true" make a null list behave like an empty one.
            if (AppSpecificInformationItems?.Any() == true)
            {
                AppSpecificInformationItems.ForEach(i =>
                {
                    InformationCell infocell = new InformationCell { BindingContext = i };
                    AppSpecificSection.Add(infocell);
                });
            }

            if (AppSpecificItems?.Any() == true)
            {
                AppSpecificItems.ForEach(i =>
                {
                    var myCell = new TextViewCell(i.Name);
                    // The lambda captures this item i, so each cell runs its own item's
                    // ClickAction.
                    myCell.Tapped += (sender, e) =>
                    {
                        i.ClickAction();
                    };

                    AppSpecificSection.Add(myCell);
                });
            }
        }

        private void Cell_Tapped(object sender, EventArgs e)
        {
            // Passes the device model, OS version, app version and backend label to the log page,
            // each possibly "Unknown".
            LogViewPage logViewPage = new LogViewPage(GetModel(),GetSystemVersion(),GetVersion(),GetBackend());
            Navigation.PushAsync(logViewPage);
        }

        private void PerformanceLogCell_Tapped(object sender, EventArgs e)
        {
            PerformanceLogViewPage logViewPage = new PerformanceLogViewPage();
            Navigation.PushAsync(logViewPage);
        }

        public string GetVersion()
        {
            string currentVersion = "Unknown";
            try
            {
                currentVersion = CheckVersionHelper.GetVersion();
            }
            catch (Exception exception)
            {
                Logger.Error("Error getVersion in DeveloperViewPage  : ", exception);
            }

            return currentVersion;
        }

        public string GetBackend()
        {
            // Plain case-sensitive substring checks run in this order and the first match wins: a
            // base URL containing both "dev" and "prod" yields "dev", and one containing none of
            // the three yields "Unknown".
            if (ApiClient.BaseUrl.Contains("dev"))
            {
                return "dev";
            } 
            else if (ApiClient.BaseUrl.Contains("stage"))
            {
                return "stage";
            } 
            else if (ApiClient.BaseUrl.Contains("prod"))
            {
                return "prod";
            } 
            else
            {
                return "Unknown";
            }
        }

        /// <summary>
        /// Like GetVersion, returns "Unknown" if CheckVersionHelper.GetModel throws; the logged
        /// message reuses the getVersion wording.
        /// </summary>
        public string GetModel()
        {
            string model = "Unknown";

            try
            {
                model = CheckVersionHelper.GetModel();
            }
            catch (Exception exception)
            {
                Logger.Error("Error getVersion in DeveloperViewPage  : ", exception);
            }

            return model;
        }

        public string GetSystemVersion()
        {
            string systemVersion = "Unknown";
            try
            {
                systemVersion = CheckVersionHelper.GetSystemVersion();
            }
            catch (Exception exception)
            {
                Logger.Error("Error getSystemVersion in DeveloperViewPage  : ", exception);
            }

            return systemVersion;
        }

        public async void GetPermissions()
        {
            try
            {
                // The four checks run one after another, and any exception skips the assignment
                // below, leaving permissions unchanged.
                PermissionStatus cameraPermissionResult = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
                PermissionStatus locationPermissionResult = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
                PermissionStatus mediaLibraryPermissionResult = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.MediaLibrary);
                PermissionStatus photosPermissionResult = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);

                // PermissionStatus values are written with their enum names through ToString.
                permissions = ("Camera permission: " + cameraPermissionResult.ToString() + "\nLocation permission: " + locationPermissionResult.ToString() +
                             "\nMedia Library permission: " + mediaLibraryPermissionResult.ToString() + "\nPhotos permission: " + photosPermissionResult.ToString());
            }
            catch (Exception exception)
            {
                Logger.Error("Error getPermissions in DeveloperViewPage  : ", exception);
            }
        }

        private async void FeaturesCell_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new FeatureManagementPage());
        }
    }

    public class InformationCellViewModel
    {
        public string Name { get; set; }
        public string Detail { get; set; }
    }
}
