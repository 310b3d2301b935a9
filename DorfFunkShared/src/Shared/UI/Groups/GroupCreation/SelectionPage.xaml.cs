/*
 * Shows a modal popup that lists items under a description. A tap records the chosen item and
 * re-marks each item's IsSelected. The right button raises OnSelected with that item and closes
 * the popup, while the left button only closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using RENLAVO.Xam.BaseUI.Extension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.Xam.BaseUI.BaseModal;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Shared.UI.Groups.GroupCreation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectionPage : BaseModalPage
    {
        public event EventHandler<SelectedItemEvent> OnSelected;

        /// <summary>
        /// Null until an item is tapped, so confirming without a tap sends null in the event.
        /// </summary>
        private SelectionItemModel SelectionItem;
        private List<SelectionItemModel> Items;

        public SelectionPage(string title, string description, List<SelectionItemModel> items)
        {
            InitializeComponent();
            SetTitleBarContents(ModalType.TitleWithBothButtons, title, "Fertig", "Abbrechen");

            DescriptionLabel.Text = description;
            Items = items;
            SetItemSource();
        }

        #region UI-Control

        private void SetItemSource()
        {
            if (Items != null && Items.Any())
            {
                Items.Last().IsLast = true;

                if (SelectionItem != null)
                {
                    // Items are matched by Identifier, not by reference, and the new list is
                    // assigned to ItemsSource so the view shows the changed flags.
                    Items = Items.Select(i =>
                    {
                        i.IsSelected = i.Identifier == SelectionItem.Identifier;
                        return i;
                    }).ToList();
                }

                SelectionCollectionView.ItemsSource = Items;
            }
        }

        private async void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first entry is used. An empty selection, or one that is not a
            // SelectionItemModel, keeps the previous choice.
            if (e.CurrentSelection != null && e.CurrentSelection.Any() && e.CurrentSelection.First() is SelectionItemModel item)
            {
                SelectionItem = item;
                SetItemSource();
            }
        }

        #endregion

        #region Navigation

        protected override async void OnLeftButtonTap(object sender, EventArgs e)
        {
            base.OnLeftButtonTap(sender, e);
            await SafeRemovePopupPageAsync();
        }

        protected override async void OnRightButtonTap(object sender, EventArgs args)
        {
            base.OnRightButtonTap(sender, args);

            OnSelected?.InvokeSafely(this, new SelectedItemEvent(SelectionItem));
            await SafeRemovePopupPageAsync();
        }
        
        /// <summary>
        /// Navigation failures are logged with the calling method's name and are not rethrown,
        /// because the async void button handlers that call this have no caller to catch them.
        /// </summary>
        private async Task SafeRemovePopupPageAsync([CallerMemberName] string callerName = "")
        {
            try
            {
                await Navigation.RemovePopupPageAsync(this, true);
            } 
            catch (Exception ex)
            {
                Logger.Warn("[" + callerName + "] Exception while popping popup: " + ex.Message, ex);
            }
        }

        #endregion
    }
}
