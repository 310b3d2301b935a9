/*
 * Lets the user report a post, chat, comment or group, identified by a non-empty id, by sending a
 * free-text description to the service for that type and then closing the popup. The constructor
 * fixes the type and id, then sets the title, the editor placeholder and the starting title-bar
 * button state. Editor text changes update the button state for types that need a description. The
 * right button sends the report and then broadcasts "FlaggedOrBlocked", and the left button just
 * closes. Request errors become alerts while the page stays open; on success it pops itself.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.BaseUI.Extension;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Chat;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Shared.Util;
using DorfFunkShared.Util;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.FlagContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlagContentPage : BaseModalPage
    {
        public enum FlagType
        {
            POST,
            CHAT,
            COMMENT,
            GROUP,
        }

        /// <summary>
        /// Both are set once in the constructor and select the title, the placeholder, the rule for
        /// enabling sending and the service that gets called.
        /// </summary>
        private readonly FlagType Type;
        private readonly string Id;

        public FlagContentPage(FlagType type, string id)
        {
            // Checked before InitializeComponent, so an empty or null id throws before any UI is
            // built.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("ID is empty", "id");
            }
            InitializeComponent();
            Type = type;
            Id = id;

            string title = "";
            // An undefined enum value, such as (FlagType)7, throws here, so the page is never
            // built for an unknown type.
            switch (Type)
            {
                case FlagType.POST:
                case FlagType.CHAT:
                case FlagType.COMMENT:
                    title = "Melden";
                    break;
                case FlagType.GROUP:
                    title = "Gruppe melden";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type", "Unknow flag type");
            }
            SetTitleBarContents(ModalType.TitleWithBothButtons, title, "Senden", "Abbrechen");

            // CHAT and GROUP start with false as the second button argument, because their
            // placeholder asks for a description. Other types start with true, since the
            // description is marked optional.
            if (Type == FlagType.CHAT)
            {
                SetTitleBarButtonState(true, false);
                EditorView.Placeholder = "Wir haben keine Möglichkeit, den Inhalt von privaten Funks zu lesen oder zu überprüfen. Beschreibe uns kurz, was aus deiner Sicht unangemessen ist.";
            }
            else if (Type == FlagType.GROUP)
            {
                SetTitleBarButtonState(true, false);
                EditorView.Placeholder = "Bitte beschreibe uns kurz, was aus deiner Sicht unangemessen ist. Falls es dir nicht um die ganze Gruppe, sondern um einen bestimmten Beitrag geht, kannst du uns diesen direkt über das Menü “…” in dem entsprechenden Beitrag melden.";
            }
            else
            {
                SetTitleBarButtonState(true, true);
                EditorView.Placeholder = "Optional: Beschreibe uns kurz, was aus deiner Sicht unangemessen ist.";
            }

            ContentCell.Children.Add(EditorView, 0, 0);
            RegisterEditorViewFocusOnGridTap();
        }

        /// <summary>
        /// A single tap anywhere in ContentCell focuses the editor, not only a tap on the editor
        /// itself.
        /// </summary>
        private void RegisterEditorViewFocusOnGridTap()
        {
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer() { NumberOfTapsRequired = 1 };
            tapGestureRecognizer.Tapped += (s, e) => { EditorView.Editor.Focus(); };
            ContentCell.GestureRecognizers.Add(tapGestureRecognizer);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            EditorView.Editor.Focus();
        }

        //Hand flag text changed delegate
        private void HandFlagTextChanged(object sender, TextChangedEventArgs e)
        {
            // For CHAT and GROUP, typing "x" passes true and clearing the text passes false again.
            // Whitespace-only text counts as non-empty. For the other types the state is always
            // true.
            if (Type == FlagType.CHAT || Type == FlagType.GROUP)
            {
                if (string.IsNullOrEmpty(EditorView.Editor.Text))
                {
                    SetTitleBarButtonState(true, false);
                }
                else
                {
                    SetTitleBarButtonState(true, true);
                }
            }
            else
            {
                SetTitleBarButtonState(true, true);
            }

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Detaches the handler so text changes have no effect once the page has left the
            // screen.
            EditorView.Editor.TextChanged -= HandFlagTextChanged;
        }

        protected override async void OnLeftButtonTap(object sender, EventArgs e)
        {
            base.OnLeftButtonTap(sender, e);
            // Cancelling closes the page without sending anything.
            await PopAsync();
        }

        protected override async void OnRightButtonTap(object sender, EventArgs e)
        {
            base.OnRightButtonTap(sender, e);
            // Sending goes through Debouncer under a fixed key with a five-second span.
            await Debouncer.DebounceAsync("FlagContentPageFlagButton", async () =>
            {
                await SendFlagAsync();
                // This runs once SendFlagAsync returns. That also happens after a
                // DDRequestException, because the exception is caught inside SendFlagAsync.
                MessagingCenter.Send(this, "FlaggedOrBlocked");
            }, TimeSpan.FromSeconds(5));

        }

        private async Task SendFlagAsync()
        {
            try
            {

                // Null text becomes "", so a POST or COMMENT report with an empty editor is sent
                // with an empty description.
                string description = EditorView.Editor.Text ?? "";

                switch (Type)
                {
                    case FlagType.POST:
                        {
                            // ConfigureAwait(true) keeps the following alert and navigation calls
                            // on the captured UI context.
                            await PostService.Instance.FlagPostAsync(Id, description).ConfigureAwait(true);
                        }
                        break;

                    case FlagType.CHAT:
                        {
                            await IoC.Resolve<IChatService>(true).FlagChatAsync(Id, description).ConfigureAwait(true);
                        }
                        break;

                    case FlagType.COMMENT:
                        {
                            await CommentService.Instance.FlagCommentAsync(Id, description).ConfigureAwait(true);
                        }
                        break;
                    case FlagType.GROUP:
                        {
                            await IoC.Resolve<IGroupService>(true).FlagGroupAsync(Id, description).ConfigureAwait(true);
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(string.Format("Unknown type to flag: {0}", Type));
                }
                // The alert is awaited before popping, so the page stays on the stack until the
                // user dismisses it.
                await DisplayAlert("Vielen Dank für deine Hilfe!", "Wir werden so schnell wie möglich prüfen, ob gegen unsere Richtlinien verstoßen wurde.", "Alles klar");
                await PopAsync();
            }
            catch (DDRequestException e)
            {
                // Only DDRequestException is handled here, and the page stays open so the user can
                // retry. Other exception types are not caught in this method.
                HandleError(e.Error);
            }
        }

        private void HandleError(RENLAVO.PlatformComponents.Service.Common.Exchange.Model.ErrorResponse error)
        {
            ServiceLogger.Error(error, "HandleError");
            // The error type is matched by exact string. Any other type gets the generic alert
            // along with an extra log entry.
            if (error.type == "USER_GENERATED_CONTENT_FLAG_ALREADY_EXISTS")
            {
                // The alert is not awaited, so HandleError returns before the user dismisses it.
                DisplayAlert("Schon gemeldet", "Du hast diesen Inhalt schon gemeldet.", "Alles klar");
            }
            else
            {
                Logger.Error("[FlagContentPage] Default Error handling", null);
                DisplayAlert("Huch! Da lief etwas schief.", "Das tut uns Leid. Versuch es bitte später nochmal.", "Alles klar");
            }
        }

        private async Task PopAsync()
        {
            try
            {
                // The method pops only when the popup stack has entries. Any exception is logged
                // as a warning and not rethrown, so callers never see a navigation failure.
                if (Navigation.PopupStack().Count > 0)
                {
                    await Navigation.PopPopupAsync(true).ConfigureAwait(true);
                }
            }
            catch (Exception e)
            {
                Logger.Warn("[FlagContentPage] Exception while poping popup: " + e.Message, e);
            }
        }

    }
}
