/*
 * Decides which list and controls a posts page shows, based on the selected segment. Setting
 * CurrentSegment notifies the four visibility flags derived from it. The feature flags are read
 * from FeatureManager on every access and raise no notifications.
 */
using System;
using DorfFunkShared.Util;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Post
{
    public class MyPostViewModel : PropertyChangedViewModelBase
    {
        MyPostSubPage _currentSegment { get; set; } 
        public MyPostSubPage CurrentSegment
        { 
            get
            {
                return _currentSegment;
            }
            set
            {
                _currentSegment = value;
                OnPropertyChanged(nameof(AddButtonIsVisible));
                OnPropertyChanged(nameof(PrivateMessageListIsVisible));
                OnPropertyChanged(nameof(MyFeedListViewIsVisible));
                OnPropertyChanged(nameof(ParticipatedListIsVisible));
            }
        }

        public bool ParticipatedEnabled =>
            FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Participated");
        public bool ChatEnabled =>
            FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Chat");
        public bool TabsEnabled =>
            ParticipatedEnabled || ChatEnabled;

        /// <summary>
        /// Evaluated once when the view model is created: 100 on desktop, 68 on every other idiom.
        /// </summary>
        public double AddButtonSize { get; } = TargetIdiom.Desktop == Device.Idiom ? 100 : 68;

        /// <summary>
        /// The add button is the complement of the private message list: it is hidden exactly when
        /// PRIVATEMESSAGE is selected, and visible for MYPOST or PARTICIPATED.
        /// </summary>
        public bool AddButtonIsVisible => CurrentSegment.Equals(MyPostSubPage.PRIVATEMESSAGE) == false;

        public bool PrivateMessageListIsVisible => CurrentSegment.Equals(MyPostSubPage.PRIVATEMESSAGE);

        public bool MyFeedListViewIsVisible => CurrentSegment.Equals(MyPostSubPage.MYPOST);

        public bool ParticipatedListIsVisible => CurrentSegment.Equals(MyPostSubPage.PARTICIPATED);

    }
}
