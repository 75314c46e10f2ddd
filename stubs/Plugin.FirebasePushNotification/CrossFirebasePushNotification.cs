// Stand-in for Plugin.FirebasePushNotification's CrossFirebasePushNotification,
// IFirebasePushNotification and event args: the events App subscribes to. The host raises a
// token refresh or an opened notification through FirebasePushNotificationManager; nothing
// here receives, deletes or acts on a push while the app runs, so those events never fire.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public static class CrossFirebasePushNotification
    {
        public static IFirebasePushNotification Current { get; } = new FirebasePushNotificationManager();
    }

    public interface IFirebasePushNotification
    {
        event EventHandler<FirebasePushNotificationTokenEventArgs> OnTokenRefresh;

        event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationReceived;

        event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationOpened;

        event EventHandler OnNotificationDeleted;

        event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationAction;
    }

    public class FirebasePushNotificationManager : IFirebasePushNotification
    {
        public event EventHandler<FirebasePushNotificationTokenEventArgs> OnTokenRefresh;

        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationOpened;

        /// <summary>
        /// Handlers added to this event and the next two are dropped, so they never run. In the
        /// plugin they fire when a push arrives, is dismissed, or has one of its action buttons
        /// tapped.
        /// </summary>
        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationReceived { add { } remove { } }

        public event EventHandler OnNotificationDeleted { add { } remove { } }

        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationAction { add { } remove { } }

        public void RaiseTokenRefresh(string token) => OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs(token));

        public void RaiseNotificationOpened(IDictionary<string, object> data) => OnNotificationOpened?.Invoke(this, new FirebasePushNotificationDataEventArgs(data));
    }

    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token)
        {
            Token = token;
        }

        public string Token { get; }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data)
        {
            Data = data;
        }

        public IDictionary<string, object> Data { get; }
    }
}
