#pragma warning disable 1591

namespace DorfFunk.Droid
{
	// The layouts and drawables that the app's code names; the Android build would generate
	// their ids from the resources, which are not in the parts.
	public partial class Resource
	{
		public partial class Drawable
		{
			// aapt resource value: 0x7f080000
			public const int ic_icon_achievement = 2131230720;

			// aapt resource value: 0x7f080001
			public const int ic_notification_logo_2 = 2131230721;

			// aapt resource value: 0x7f080002
			public const int icon_levelup = 2131230722;

			private Drawable()
			{
			}
		}

		public partial class Layout
		{
			// aapt resource value: 0x7f0c0000
			public const int Splash = 2131492864;

			// aapt resource value: 0x7f0c0001
			public const int Tabbar = 2131492865;

			// aapt resource value: 0x7f0c0002
			public const int Toolbar = 2131492866;

			private Layout()
			{
			}
		}
	}
}
#pragma warning restore 1591
