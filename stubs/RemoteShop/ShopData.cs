// Stands in for the RemoteShop server's database: named tables of JSON records (the app's model field
// names), loaded from seed.json, kept in memory for the run, plus the log of every call and every device
// command the server relayed to a gateway.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace RemoteShop
{
    public class ShopData
    {
        private readonly Dictionary<string, List<JObject>> mTables = new Dictionary<string, List<JObject>>();

        /// <summary>Every call: "Area/Method" and its JSON body.</summary>
        public List<(string Path, JObject Body)> Requests { get; } = new List<(string, JObject)>();

        /// <summary>Device commands relayed to gateways (mac_address, command, and its arguments).</summary>
        public List<JObject> Commands { get; } = new List<JObject>();

        public object Lock { get; } = new object();

        public static ShopData Load(string seedPath, string baseUrl)
        {
            var data = new ShopData();
            // "{server}" in the seed stands for this server's own address (camera streams, PTZ calls).
            var seed = JObject.Parse(File.ReadAllText(seedPath).Replace("{server}", baseUrl.TrimEnd('/')));
            foreach (var p in seed.Properties())
                data.mTables[p.Name] = p.Value.Children<JObject>().ToList();
            return data;
        }

        public List<JObject> Table(string name)
        {
            if (!mTables.TryGetValue(name, out var t))
                mTables[name] = t = new List<JObject>();
            return t;
        }

        public List<JObject> Where(string table, Func<JObject, bool> pred) => Table(table).Where(pred).ToList();

        public JObject Find(string table, Func<JObject, bool> pred) => Table(table).FirstOrDefault(pred);

        public JObject Add(string table, JObject row)
        {
            Table(table).Add(row);
            return row;
        }

        /// <summary>Copies the given fields onto every matching row; returns how many rows changed.</summary>
        public int Update(string table, Func<JObject, bool> pred, JObject fields)
        {
            var rows = Where(table, pred);
            foreach (var r in rows)
                foreach (var p in fields.Properties())
                    r[p.Name] = p.Value.DeepClone();
            return rows.Count;
        }

        public int Delete(string table, Func<JObject, bool> pred) => Table(table).RemoveAll(r => pred(r));

        public static string S(JToken o, string name) => o?[name]?.Type == JTokenType.Null ? "" : (string)o?[name] ?? "";

        public static int I(JToken o, string name)
        {
            var v = o?[name];
            if (v == null || v.Type == JTokenType.Null) return 0;
            if (v.Type == JTokenType.Integer || v.Type == JTokenType.Float) return (int)(double)v;
            return int.TryParse((string)v, out var i) ? i : 0;
        }

        public static bool B(JToken o, string name)
        {
            var v = o?[name];
            if (v == null || v.Type == JTokenType.Null) return false;
            if (v.Type == JTokenType.Boolean) return (bool)v;
            var s = (string)v;
            return s == "Y" || s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
