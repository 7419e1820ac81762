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

        /// <summary>Adds an XKC-Y25 level sensor (unit 41, "수위 센서") on board 01 in the second group.</summary>
        public void AddLevelSensor()
        {
            lock (Data.Lock)
                Data.Add("units", JObject.Parse("{'unit_id':'41','iUnit_id':41,'unit_name':'수위 센서','unit_type':'XKC_Y25_RS485','eUnitType':'XKC_Y25_RS485','mac_address':'AA:BB:CC:00:00:01','ref_mac_address':'','board_name':'','eUnitLocation':'UNIT485','function':4,'req_start_address':0,'req_length':1,'isConnectionState':true,'isTimeOut':false,'isRelayState':false,'isUseConfirm':false,'io_toggle_time':0,'stateOnDesc':'','stateOffDesc':'','ir_action_name':'','ir_code':0,'reg_val':0,'reg_val_2word':0,'unit_value':1,'unit_correction_value':0,'nodePurpose':{'Key':'NORMAL','codeValue':'NORMAL'},'ctrl485ControlCommand':[],'unitVersion':'1.00','unitVersion_f':1.0,'expire_date':'2099-12-31','create_time':'20260101090000','group_id':'G0002','position':10,'sortType':0,'store_id':'S0001'}"));
        }

        public virtual void Dispose()
        {
            Server.Stop();
        }
    }
}
