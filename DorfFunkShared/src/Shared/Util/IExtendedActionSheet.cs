using System.Threading.Tasks;

namespace DorfFunkShared.Shared.Util
{
    
    /// <summary>
    /// This provides a method to display aan action sheet. It is based on the displayactionsheet method of xamarin forms (https://docs.microsoft.com/de-de/xamarin/xamarin-forms/app-fundamentals/display-alerts). 
    /// Since upgrading the xamarin forms version this interface is kind of obsolete.
    /// </summary>
    public interface IExtendedActionSheet
    {

        /// <summary>
        /// Display an action sheet
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="cancel">Text to be displayed on the 'Cancel' button.</param>
        /// <param name="destruction">Text to be displayed on the 'Destruction' button.</param>
        /// <param name="buttons">A params array of strings for the other buttons.</param>
        Task<string> DisplayExtendedActionSheetAsync(string title, string cancel, string destruction, params string[] buttons);
    }
}
