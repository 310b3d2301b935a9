/*
 * Loads the profile page's layout at runtime and binds each named element to its field: row
 * definitions, the profile picture and name label, the name, community, address, phone and email
 * entries with their validators, the activity indicator and two toolbar items.
 */
using Xamarin.Forms;
using de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry;
using RENLAVO.Xam.BaseUI.CustomContentPages;
#nullable enable

#pragma warning disable IDE1006

namespace de.bravavex.vellania.dd.SharedUI.More.Profile
{
    public partial class MyProfile : BaseContentPage
    {
        /// <summary>
        /// Runs LoadFromXaml once and then one FindByName lookup per field, each casting the found
        /// element to the type that field declares.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // The layout must be loaded before any lookup, since FindByName only finds names
            // registered by the loaded layout; a name missing from the layout leaves its field
            // null.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(MyProfile));
            rootGrid = this.FindByName<Grid>("rootGrid");
            CommunityRow = this.FindByName<RowDefinition>("CommunityRow");
            AddressCell = this.FindByName<RowDefinition>("AddressCell");
            EMailCell = this.FindByName<RowDefinition>("EMailCell");
            // ProfilePicture uses the image-caching control from FFImageLoading, so this type
            // argument must match the element declared in the layout.
            ProfilePicture = this.FindByName<FFImageLoading.Forms.CachedImage>("ProfilePicture");
            ProfileName = this.FindByName<Label>("ProfileName");
            FirstNameEntry = this.FindByName<BorderlessEntry>("FirstNameEntry");
            FirstNameValidator = this.FindByName<NameValidator>("FirstNameValidator");
            LastNameEntry = this.FindByName<BorderlessEntry>("LastNameEntry");
            LastNameValidator = this.FindByName<NameValidator>("LastNameValidator");
            CommunityEntry = this.FindByName<BorderlessEntry>("CommunityEntry");
            CommunityArrow = this.FindByName<Image>("CommunityArrow");
            StreetEntry = this.FindByName<BorderlessEntry>("StreetEntry");
            CityEntry = this.FindByName<BorderlessEntry>("CityEntry");
            ZipEntry = this.FindByName<BorderlessEntry>("ZipEntry");
            // These validator names start in lower case, unlike the name validators above, and
            // each string must match the layout's name exactly, case included.
            zipValidator = this.FindByName<NumberValidator>("zipValidator");
            PhoneEntry = this.FindByName<BorderlessEntry>("PhoneEntry");
            phoneValidator = this.FindByName<TelephoneNumberValidator>("phoneValidator");
            EmailEntry = this.FindByName<BorderlessEntry>("EmailEntry");
            emailValidator = this.FindByName<EmailValidator>("emailValidator");
            TimeoutActivityIndicator = this.FindByName<RENLAVO.Xam.BaseUI.LoadingIndicator.TimeoutActivityIndicator>("TimeoutActivityIndicator");
            ToolbarButtonR = this.FindByName<ToolbarItem>("ToolbarButtonR");
            ToolbarButtonL = this.FindByName<ToolbarItem>("ToolbarButtonL");
        }
    }
}
