/*
 * Shows a PagedPersonListPage inside a popup. The constructor builds the inner page from the
 * callbacks, then moves its Content into the popup and gives that content the inner page's
 * BindingContext. The inner page is never displayed on its own, so the popup forwards its
 * appearing event to it. The right title button closes the popup and only logs a failure to pop.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.Xam.BaseUI.BaseModal;
using Rg.Plugins.Popup.Extensions;

namespace DorfFunkShared.Shared.UI.PagedPersonList
{
    /// <summary>
    /// Shows the paged person list of <see cref="PagedPersonListPage"/> in a popup, closed by its
    /// "Fertig" button.
    /// </summary>
    public class PagedPersonListPopupPage : BaseModalPage
    {
        private readonly PagedPersonListPage personListPage;

        public PagedPersonListPopupPage(Func<int, Task<IPersonReferencePage>> getPageForNumber,
            Func<int, Task<IPersonReferencePage>> fetchPageForNumber,
            string pageTitle = "",
            Func<Task<List<IPersonReferenceWithRole>>> getSpecialRolePersons = null)
        {
            // Both paging callbacks map a page number to a page of persons, and
            // PagedPersonListPage decides how they are used. getSpecialRolePersons may be null,
            // which is its default.
            personListPage = new PagedPersonListPage(getPageForNumber, fetchPageForNumber, pageTitle, getSpecialRolePersons);

            SetTitleBarContents(ModalType.TitleWithRightTextButton, pageTitle, "Fertig");
            ChildContent = personListPage.Content;
            // Moving the content detaches it from the inner page, so the binding context is set
            // again to keep its bindings on the inner page's view model.
            ChildContent.BindingContext = personListPage.BindingContext;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The list page loads its first page when it appears.
            personListPage.SendAppearing();
        }

        protected override async void OnRightButtonTap(object sender, EventArgs e)
        {
            base.OnRightButtonTap(sender, e);
            try
            {
                // Errors from popping are caught and logged so they do not escape this async void
                // handler.
                await Navigation.RemovePopupPageAsync(this, true);
            }
            catch (Exception ex)
            {
                Logger.Warn("Exception while popping popup: " + ex.Message, ex);
            }
        }
    }
}
