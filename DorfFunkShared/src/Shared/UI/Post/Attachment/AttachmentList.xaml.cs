/*
 * Shows a list of attachment items under a title, and binds both children to this control once it
 * has a parent. When the attachments or the view type change, the list is rebuilt so each item
 * carries the current view type, and its height is set from the item count. Tapping an item opens
 * its path in the external browser and logs any failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.Post.Attachment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachmentList : StackLayout
    {
        public ObservableCollection<AttachmentItem> Attachments
        {
            get => (ObservableCollection<AttachmentItem>)GetValue(AttachmentsProperty);
            set => SetValue(AttachmentsProperty, value);
        }

        public AttachmentViewType AttachmentViewType
        {
            get => (AttachmentViewType)GetValue(AttachmentViewTypeProperty);
            set => SetValue(AttachmentViewTypeProperty, value);
        }

        /// <summary>
        /// A null collection compares as false, so it counts as having no attachments.
        /// </summary>
        public bool HasAttachments => Attachments?.Count > 0;

        /// <summary>
        /// Looked up from the application resources on every read: white for the detail view, black
        /// for every other view type.
        /// </summary>
        public Color TextColor => AttachmentViewType == AttachmentViewType.DETAIL
                                    ? (Color)Application.Current.Resources["ddWhite"]
                                    : (Color)Application.Current.Resources["ddBlack"];

        public AttachmentList()
        {
            InitializeComponent();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // Binds to the control itself rather than the inherited context, so the children's
            // bindings resolve against these properties.
            Title.BindingContext = this;
            List.BindingContext = this;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == null) return;

            if (propertyName.Equals(AttachmentViewTypeProperty.PropertyName) ||
                propertyName.Equals(AttachmentsProperty.PropertyName))
            {
                // Select is deferred, so each item is stamped with the view type only when the
                // list enumerates it, and again on every later enumeration.
                List.ItemsSource = Attachments?.Select(a =>
                {
                    a.AttachmentViewType = AttachmentViewType;
                    return a;
                });
                // Each row gets a fixed 32.5, so four attachments give 130 and a null collection
                // gives 0.
                List.HeightRequest = (Attachments?.Count ?? 0) * 32.5;
            }
        }

        /// <summary>
        /// The default collection is created once here, so every control that never sets
        /// Attachments uses that same object.
        /// </summary>
        public static readonly BindableProperty AttachmentsProperty =
            BindableProperty.Create(nameof(Attachments),
                typeof(ObservableCollection<AttachmentItem>),
                typeof(AttachmentList),
                new ObservableCollection<AttachmentItem>(),
                BindingMode.TwoWay);

        public static readonly BindableProperty AttachmentViewTypeProperty =
            BindableProperty.Create(nameof(AttachmentViewType),
                typeof(AttachmentViewType),
                typeof(AttachmentList),
                AttachmentViewType.DETAIL,
                BindingMode.TwoWay);

        public async void OnAttachmentTapped(object sender, EventArgs e)
        {
            // If the event args are null, the parameter is null too, and nothing happens.
            var attachment = (AttachmentItem)((TappedEventArgs)e)?.Parameter;

            if (attachment != null)
            {
                try
                {
                    // Because of ConfigureAwait(false), the warning below may be logged off the UI
                    // thread.
                    await Browser.OpenAsync(attachment.Path, BrowserLaunchMode.External).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // The handler is async void, so catching here stops a failed launch from
                    // escaping it.
                    Logger.Warn("[" + nameof(AttachmentList) + "] Exception while opening attachment link: " + ex.Message, ex);
                }
            }
        }
    }
}
