// Stand-in for the Android members that the app's start classes call (MainApplication,
// MainActivity, SplashScreen, the push services and PushManager): the manifest attributes (read
// by no one here), the activity's intent and lifecycle calls, and notifications, which the
// notification manager prints on the text screen.
using System;
using System.Collections.Generic;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool LargeHeap { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
    }

    /// <summary>A service runs in the application's context.</summary>
    public class Service : Java.Lang.Object
    {
        public Android.Content.Context ApplicationContext => Application.Context;
    }

    public partial class Activity
    {
        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }

        /// <summary>The intent that started the activity (the host may set the one it starts with).</summary>
        public Android.Content.Intent Intent { get; set; } = new Android.Content.Intent(Android.Content.Intent.ActionMain);

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        protected virtual void OnNewIntent(Android.Content.Intent intent) { }
        public virtual void OnTrimMemory(Android.Content.TrimMemory level) { }
        public virtual void OnLowMemory() { }
        /// <summary>
        /// Nothing is inflated here, whereas Android makes the layout the activity's view.
        /// </summary>
        public virtual void SetContentView(int layoutResId) { }

        public void PerformNewIntent(Android.Content.Intent intent)
        {
            // The activity's Intent is replaced before OnNewIntent runs. Android keeps the
            // original intent until the activity calls setIntent itself.
            Intent = intent;
            OnNewIntent(intent);
        }
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x08000000, Mutable = 0x02000000 }

    public class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Android.Content.Intent intent)
        {
            Intent = intent;
        }

        public Android.Content.Intent Intent { get; }

        /// <summary>
        /// Every call wraps the given intent anew, and requestCode and flags are ignored. Android
        /// hands back one PendingIntent per matching intent and request code, and UpdateCurrent
        /// refreshes its extras.
        /// </summary>
        public static PendingIntent GetActivity(Android.Content.Context context, int requestCode, Android.Content.Intent intent, PendingIntentFlags flags) =>
            new PendingIntent(intent);
    }

    [Flags]
    public enum NotificationDefaults { Sound = 1, Vibrate = 2, Lights = 4, All = -1 }

    public enum NotificationImportance { Default = 3 }

    public class Notification : Java.Lang.Object
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public PendingIntent ContentIntent { get; set; }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
    }

    /// <summary>Posts notifications on the text screen, one line each, and keeps them by id; a
    /// person opens one with `open N`, which hands its intent to the activity it names.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        private readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();

        public static NotificationManager Current { get; } = new NotificationManager();

        public Dictionary<int, Notification> Posted { get; } = new Dictionary<int, Notification>();

        public NotificationChannel GetNotificationChannel(string id) => channels.TryGetValue(id, out var channel) ? channel : null;

        public void CreateNotificationChannel(NotificationChannel channel) => channels[channel.Id] = channel;

        public void Notify(int id, Notification notification)
        {
            Posted[id] = notification;
            Xamarin.Forms.Platform.Android.Screen.Current.Note($"notification {id}: {notification.Title}: {notification.Text} (open {id})");
        }

        /// <summary>As a tap on the notification: its intent goes to the running activity of its
        /// class (the app's MainActivity is single-task) and the notification goes away.</summary>
        public void Open(int id)
        {
            if (!Posted.TryGetValue(id, out var notification)) return;
            // The notification goes away on open whether or not SetAutoCancel was called, since
            // the builder drops that flag. On Android only auto-cancel notifications close when
            // tapped.
            Posted.Remove(id);
            var intent = notification.ContentIntent?.Intent;
            if (intent != null) Activity.HandOn(intent, a => a.GetType() == intent.Component);
        }
    }
}

namespace Android.Content
{
    public enum TrimMemory { Complete = 80, Moderate = 60, Background = 40, UiHidden = 20, RunningCritical = 15, RunningLow = 10, RunningModerate = 5 }

    public partial class Context
    {
        public const string NotificationService = "notification";

        public virtual Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();
    }

    public partial class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        private readonly Dictionary<string, string> stringExtras = new Dictionary<string, string>();

        public Intent(Context context, Type type)
        {
            Component = type;
        }

        /// <summary>The activity class the intent names.</summary>
        public Type Component { get; }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            stringExtras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => stringExtras.TryGetValue(name, out var value) ? value : null;
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.Graphics
{
    public static partial class BitmapFactory
    {
        /// <summary>The app's drawables are not carried here: no bitmap.</summary>
        public static Bitmap DecodeResource(Android.Content.Res.Resources resources, int id) => null;
    }
}

namespace AndroidX.Core.App
{
    public class NotificationCompat
    {
        public class Style
        {
        }

        public class BigTextStyle : Style
        {
        }

        public class Builder
        {
            private readonly Android.App.Notification notification = new Android.App.Notification();

            public Builder(Android.Content.Context context)
            {
            }

            public Builder SetContentIntent(Android.App.PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetStyle(Style style) => this;
            public Builder SetChannelId(string channelId) => this;
            public Builder SetDefaults(int defaults) => this;
            public Builder SetLargeIcon(Android.Graphics.Bitmap icon) => this;
            public Android.App.Notification Build() => notification;
        }
    }
}

namespace Android.Gms.Common
{
    public enum ConnectionResult { Success = 0, ServiceMissing = 1 }

    /// <summary>There are no Google Play services off a phone.</summary>
    public class GoogleApiAvailability
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public ConnectionResult IsGooglePlayServicesAvailable(Android.Content.Context context) => ConnectionResult.ServiceMissing;
    }
}
