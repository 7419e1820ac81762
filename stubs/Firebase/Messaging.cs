// Stand-in for Firebase Cloud Messaging's client (Xamarin.Firebase.Messaging): the service base that turns
// the MESSAGING_EVENT intent the phone delivers (see stubs/Android/Host/Push.cs) into a RemoteMessage and
// hands it to OnMessageReceived.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Messaging
{
    public partial class FirebaseMessagingService : Service
    {
        public override IBinder OnBind(Intent intent) => null;

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent?.Action == "com.google.firebase.MESSAGING_EVENT") OnMessageReceived(new RemoteMessage(intent.Extras));
            StopSelf();
            return StartCommandResult.NotSticky;
        }

        public virtual void OnMessageReceived(RemoteMessage message) { }
    }

    /// <summary>A received message: its data are the key/value pairs the sender put in it.</summary>
    public partial class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(Bundle extras)
        {
            Data = new Dictionary<string, string>();
            if (extras != null) foreach (var k in extras.KeySet()) Data[k] = extras.GetString(k);
        }
        public IDictionary<string, string> Data { get; }
    }
}
