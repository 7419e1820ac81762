// Part of the Android stand-in: a push message arrives as Google Play services delivers it. The console's
// `push key=value ...` sends the com.google.firebase.MESSAGING_EVENT intent, the pairs as its extras, to the
// app's service that declares that action (a value may hold spaces: it runs to the next key=).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;

namespace Host
{
    public partial class Phone
    {
        public const string ActionMessagingEvent = "com.google.firebase.MESSAGING_EVENT";
        static int serviceStartId;

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void RegisterPush() => ExtraCommands["push"] = (phone, parts, rest) => phone.Push(PushPairs(rest));

        static List<KeyValuePair<string, string>> PushPairs(string rest)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            foreach (var token in rest.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                var m = Regex.Match(token, @"^(\w+)=(.*)$");
                if (m.Success) pairs.Add(new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value));
                else if (pairs.Count > 0) pairs[^1] = new KeyValuePair<string, string>(pairs[^1].Key, pairs[^1].Value + " " + token);
            }
            return pairs;
        }

        /// <summary>Delivers a push message with the given data to the app's messaging service.</summary>
        public void Push(IEnumerable<KeyValuePair<string, string>> data)
        {
            var intent = new Intent(ActionMessagingEvent);
            foreach (var kv in data) intent.PutExtra(kv.Key, kv.Value);
            Log("푸시 수신:" + Extras(intent));
            var type = App.GetTypes().FirstOrDefault(t => typeof(Service).IsAssignableFrom(t) && !t.IsAbstract
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(ActionMessagingEvent)));
            if (type == null) { Log("(푸시를 받을 서비스가 없습니다)"); return; }
            var service = (Service)Activator.CreateInstance(type);
            service.OnCreate();
            service.OnStartCommand(intent, 0, ++serviceStartId);
            service.OnDestroy();
        }
    }
}
