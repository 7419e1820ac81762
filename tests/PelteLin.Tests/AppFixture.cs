using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using PelteLin.Common;
using RemoteShop;

namespace PelteLin.Tests
{
    /// <summary>
    /// Base of the screen tests: a fresh RemoteShop stand-in on 127.0.0.1 (free port, the seed's data),
    /// the app pointed at it (PELTELIN_SERVER) and a new phone that runs the app.
    /// </summary>
    public abstract class AppFixture : IDisposable
    {
        public static readonly string SeedPath = Path.Combine(AppContext.BaseDirectory, "seed.json");

        /// <summary>The seed's user: the console's phone (+821012345678) becomes this number.</summary>
        public const string UserID = "farmer01", PhoneNumber = "01012345678", StoreID = "S0001";

        public RemoteShopServer Server { get; }
        public Host.Phone Phone { get; }

        /// <summary>The server's data and the device commands it relayed.</summary>
        public ShopData Data => Server.Data;

        protected AppFixture()
        {
            Server = RemoteShopServer.Start("http://127.0.0.1:0", SeedPath);
            Environment.SetEnvironmentVariable("PELTELIN_SERVER", Server.ApiUrl);
            FuncHttpUtilManager.url_prex = Server.ApiUrl;
            Phone = new Host.Phone(typeof(PelteLin.Resource).Assembly);
        }

        /// <summary>Runs one console line; gives what happened and the screen.</summary>
        public string Run(string consoleLine) => Phone.Execute(consoleLine);

        /// <summary>Signs the seed's user in as the start screen does, for tests that `start` a screen directly.</summary>
        public void SignIn()
        {
            BeanFactory.PhoneInfo.PhoneNumber = PhoneNumber;
            BeanFactory.User.UserID = UserID;
            BeanFactory.Current.nodeStore.store_id = StoreID;
        }

        /// <summary>A row of a server table by a field's value.</summary>
        public JObject Row(string table, string field, string value) =>
            Data.Table(table).FirstOrDefault(r => (string)r[field] == value);

        public virtual void Dispose()
        {
            Server.Stop();
        }
    }
}
