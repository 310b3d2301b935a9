/*
 * Two private helpers on the post page that both turn the title bar buttons on through
 * SetTitleBarButtonState(true).
 */
#region

using RENLAVO.Xam.BaseUI.BaseModal;

#endregion

namespace DorfFunkShared.UI.Post;

public partial class CreateOrEditPostPage : BaseModalPage
{
    private void EnableTitleBarButtons()
    {
        SetTitleBarButtonState(true);
    }
    
    private void RestoreTitleBarButtons()
    {
        // Restoring does not bring back an earlier state; it always passes true, the same as
        // EnableTitleBarButtons.
        SetTitleBarButtonState(true);
    }
}
