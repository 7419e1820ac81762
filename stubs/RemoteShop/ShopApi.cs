// Stands in for the RemoteShop server's API (RemoteShop2_v1): one handler per DML method of the app's
// PelteLin.REST, keyed "Area/Method". Each takes the posted JSON of the method's parameters and answers
// with JSON of what the method returns. Lists filter, adds add, updates update, deletes delete; device
// commands are recorded and applied to the unit they address, so the next list shows the result.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using static RemoteShop.ShopData;

namespace RemoteShop
{
    public static class ShopApi
    {
        private static readonly Dictionary<string, Func<ShopData, JObject, JToken>> mHandlers = Build();

        public static bool Has(string path) => mHandlers.ContainsKey(path);

        public static JToken Handle(ShopData d, string path, JObject body)
        {
            lock (d.Lock)
            {
                d.Requests.Add((path, body));
                return mHandlers[path](d, body);
            }
        }

        #region helpers
        private static JObject User(ShopData d, JObject b)
        {
            var id = S(b, "login_user_id");
            return d.Find("users", u => id != "" ? S(u, "userID") == id : S(u, "phone") == S(b, "login_phone"));
        }

        private static string StoreOf(ShopData d, JObject b)
        {
            var store = S(b, "store_id");
            return store != "" ? store : S(User(d, b), "store_id");
        }

        private static string Today => DateTime.Now.ToString("yyyy-MM-dd");

        /// <summary>A unit as the app gets it: the expiry check comes from the date the server holds.</summary>
        private static JObject View(JObject u)
        {
            var v = (JObject)u.DeepClone();
            v["isValidationOfExpiration"] = string.CompareOrdinal(S(u, "expire_date"), Today) >= 0;
            return v;
        }

        private static JArray Units(ShopData d, JObject b, Func<JObject, bool> pred) =>
            new JArray(d.Where("units", u => S(u, "store_id") == StoreOf(d, b) && pred(u))
                .OrderBy(u => S(u, "group_id")).ThenBy(u => I(u, "position")).Select(View));

        private static bool SameUnit(JObject u, JToken n) =>
            S(u, "mac_address") == S(n, "mac_address") && S(u, "unit_id") == S(n, "unit_id") &&
            I(u, "req_start_address") == I(n, "req_start_address");

        private static JArray List(JObject b) => b["list"] as JArray ?? new JArray();

        private static JToken Command(ShopData d, JObject b, string kind)
        {
            var mac = S(b, "mac_address");
            if (d.Find("gateways", g => S(g, "mac_address") == mac) == null) return false;
            var c = (JObject)b.DeepClone();
            c["kind"] = kind;
            c.Remove("login_user_id");
            c.Remove("login_phone");
            d.Commands.Add(c);
            return true;
        }

        private static bool IsOn(string subKey) =>
            subKey.StartsWith("ON") || subKey.StartsWith("BUTTON_ON") || subKey.StartsWith("ACTION_KEEP");

        private static void Apply485(ShopData d, JObject b)
        {
            string mac = S(b, "mac_address"), cmd = S(b, "cmd"), value = S(b, "value");
            int addr = I(b, "unit_address");
            foreach (var u in d.Where("units", u => S(u, "mac_address") == mac && I(u, "iUnit_id") == addr))
            {
                // A register write names the unit's own SETTING command.
                var own = (u["ctrl485ControlCommand"] as JArray ?? new JArray())
                    .FirstOrDefault(c => string.Format(S(c, "codeValue"), addr) == cmd);
                if (own != null)
                {
                    u[S(u, "unit_type") == "V_485_LEN2" ? "reg_val_2word" : "reg_val"] = int.TryParse(value, out var v) ? v : 0;
                    continue;
                }
                // A relay command is a row of the unit type's command codes; codeValue3 names the relay.
                var row = d.Find("codes", c => S(c, "codeType") == "CTRL_485_TYPE" && S(c, "groupKey") == S(u, "unit_type") &&
                    S(c, "codeValue") == cmd && (S(c, "codeValue3") == "" || S(c, "codeValue3") == S(u, "req_start_address")));
                if (row == null) continue;
                var sub = S(row, "subKey");
                u["isRelayState"] = sub == "SETTING_ACTION" ? !B(u, "isRelayState") : IsOn(sub);
            }
        }

        private static JToken SetRuleFlag(ShopData d, JObject b, bool group)
        {
            var n = b["node"];
            bool use = B(n, "isUse");
            var rules = d.Where("rules", r => group
                ? S(r, "groupID") == S(n, "groupID")
                : S(r, "macAddress") == S(n, "macAddress") && S(r, "eventKey") == S(n, "eventKey"));
            foreach (var r in rules)
            {
                r["isUse"] = use;
                // The rule's tile shows its use flag in isUseConfirm.
                foreach (var u in d.Where("units", u => S(u, "mac_address") == S(r, "macAddress") && S(u, "unit_id") == S(r, "eventKey")))
                    u["isUseConfirm"] = use;
            }
            return rules.Count > 0;
        }

        private static JObject Fields(params (string, JToken)[] f)
        {
            var o = new JObject();
            foreach (var (k, v) in f) o[k] = v;
            return o;
        }
        #endregion

        private static Dictionary<string, Func<ShopData, JObject, JToken>> Build()
        {
            var h = new Dictionary<string, Func<ShopData, JObject, JToken>>();

            #region Gateway
            Func<ShopData, JObject, JToken> gatewayList = (d, b) => new JArray(d.Where("gateways", g =>
                    S(g, "store_id") == StoreOf(d, b) && (S(b, "mac_address") == "" || S(g, "mac_address") == S(b, "mac_address")))
                .OrderBy(g => I(g, "position")));
            h["Gateway/GetList"] = gatewayList;
            h["Gateway/GetListAsync"] = gatewayList;
            h["Gateway/GetInformation"] = (d, b) =>
            {
                var g = d.Find("gateways", x => S(x, "mac_address") == S(b, "mac_address"));
                // A board that took UPDATE reports its progress on each look, 50% a time.
                if (g != null && S(g, "eUpdate_flag") == "WorkInProgress")
                {
                    g["update_percent"] = I(g, "update_percent") + 50;
                    if (I(g, "update_percent") >= 100) g["eUpdate_flag"] = "WorkComplete";
                }
                return g;
            };
            h["Gateway/Update_Firmware_State"] = (d, b) =>
                d.Update("gateways", g => S(g, "mac_address") == S(b, "mac_address"), Fields(("eUpdate_flag", "Ready"), ("update_percent", 0))) > 0;
            h["Gateway/CommandController"] = (d, b) =>
            {
                if (!(bool)Command(d, b, "CONTROLLER")) return false;
                string mac = S(b, "mac_address"), cmd = S(b, "command");
                int num = I(b, "cmd_num"), value = I(b, "cmd_value");
                switch (cmd)
                {
                    case "SET_IO":
                        // With a pulse time (etc) the relay only signals and keeps its state.
                        if (S(b, "etc") == "")
                            d.Update("units", u => S(u, "mac_address") == mac && S(u, "unit_type") == "RELAY" && I(u, "iUnit_id") == num,
                                Fields(("isRelayState", value == 1)));
                        break;
                    case "INIT_SENS":
                        d.Update("units", u => S(u, "mac_address") == mac && I(u, "iUnit_id") == num + 90, Fields(("unit_value", 0)));
                        break;
                    case "NET_TYPE":
                        d.Update("gateways", g => S(g, "mac_address") == mac, Fields(("networkType", num)));
                        break;
                    case "UPDATE":
                        d.Update("gateways", g => S(g, "mac_address") == mac, Fields(("eUpdate_flag", "WorkInProgress"), ("update_percent", 0)));
                        break;
                    case "GET_ADC_VALUE":
                        d.Add("irAdc", Fields(("macAddress", mac), ("adc_value", 512 + d.Where("irAdc", a => S(a, "macAddress") == mac).Count)));
                        break;
                }
                return true;
            };
            h["Gateway/CommandControllerCustom"] = (d, b) => Command(d, b, "CUSTOM");
            h["Gateway/CommandController485"] = (d, b) =>
            {
                if (!(bool)Command(d, b, "485")) return false;
                Apply485(d, b);
                return true;
            };
            h["Gateway/CommandSchedule"] = (d, b) =>
            {
                if (!(bool)Command(d, b, "SCHEDULE")) return false;
                // Running a schedule now switches its tile.
                foreach (var u in d.Where("units", u => S(u, "mac_address") == S(b, "mac_address") && S(u, "unit_id") == S(b, "schedule_key")))
                    u["isRelayState"] = !B(u, "isRelayState");
                return true;
            };
            h["Gateway/DeleteControllerList"] = (d, b) =>
            {
                var macs = List(b).Select(g => S(g, "mac_address")).ToList();
                d.Delete("units", u => macs.Contains(S(u, "mac_address")));
                return d.Delete("gateways", g => macs.Contains(S(g, "mac_address"))) > 0;
            };
            h["Gateway/SetGatewayList"] = (d, b) =>
            {
                var list = List(b);
                for (int i = 0; i < list.Count; i++)
                    d.Update("gateways", g => S(g, "mac_address") == S(list[i], "mac_address"), Fields(("position", i)));
                return true;
            };
            h["Gateway/UpdatePowerOnCheckValue"] = (d, b) =>
                d.Update("gateways", g => S(g, "mac_address") == S(b, "mac_address"), Fields(("powerOnCheckValue", I(b, "value")))) > 0;
            h["Gateway/UpdateContollerTempHumiType"] = (d, b) =>
                d.Update("gateways", g => S(g, "mac_address") == S(b, "mac_address"), Fields(("tempHumiType", S(b, "temp_humi_type")))) > 0;
            h["Gateway/QRCodeAdd"] = (d, b) =>
            {
                if (S(b, "serial") == "" || d.Find("qrcodes", q => S(q, "reg_code") == S(b, "serial")) != null) return false;
                d.Add("qrcodes", Fields(("reg_code", S(b, "serial")), ("mac", S(b, "mac_address")), ("controller_name", S(b, "controller_name")),
                    ("group_name", S(b, "group_name")), ("group_name2", ""), ("reg_group_id", S(b, "group_id")), ("reg_group_id2", ""),
                    ("src_mac", S(b, "src_mac_address")), ("reg_date", S(b, "reg_date")), ("kind", S(b, "kind")), ("used", false)));
                return true;
            };
            h["Gateway/GetViewListCurrent"] = (d, b) => Units(d, b, u => S(u, "mac_address") == S(b, "mac_address"));
            h["Gateway/GetQRCodeInformation"] = (d, b) => new JObject
            {
                ["dataTable"] = new JArray(d.Where("qrcodes", q => S(q, "reg_code") == S(b, "reg_code") && !B(q, "used"))
                    .Select(q => Fields(("group_name", S(q, "group_name")), ("group_name2", S(q, "group_name2")),
                        ("reg_group_id", S(q, "reg_group_id")), ("reg_group_id2", S(q, "reg_group_id2")), ("mac", S(q, "mac")), ("reg_code", S(q, "reg_code")))))
            };
            h["Gateway/AddControllerQRCodeAsync"] = (d, b) =>
            {
                var q = d.Find("qrcodes", x => S(x, "reg_code") == S(b, "reg_code") && !B(x, "used"));
                var c = q == null ? null : d.Find("searchControllers", x => S(x, "mac_address") == S(q, "mac"));
                // Registering a registered controller again deletes all its information, its rules included.
                var old = q == null ? null : d.Find("gateways", x => S(x, "mac_address") == S(q, "mac"));
                if (old != null)
                {
                    d.Delete("units", u => S(u, "mac_address") == S(old, "mac_address"));
                    d.Delete("rules", r => S(r, "macAddress") == S(old, "mac_address"));
                    d.Delete("schedules485", r => S(r, "macAddress") == S(old, "mac_address"));
                    d.Update("relays", r => S(r, "macAddress") == S(old, "mac_address"), Fields(("useFlag", "N"), ("unit_name", "")));
                    d.Delete("gateways", x => x == old);
                    c = old;
                }
                if (c == null)
                    return Fields(("result", false), ("message", "등록할 수 없는 제품 코드입니다."), ("dic", new JObject()));
                string store = StoreOf(d, b), groupId = S(q, "reg_group_id");
                if (groupId == "")
                {
                    groupId = "G" + (d.Table("groups").Count + 1).ToString("0000");
                    d.Add("groups", Fields(("groupID", groupId), ("groupName", S(b, "group_name")), ("store_id", store),
                        ("userID", S(User(d, b), "userID")), ("position", d.Table("groups").Count)));
                }
                var g = (JObject)c.DeepClone();
                g["store_id"] = store;
                g["position"] = d.Table("gateways").Count;
                d.Add("gateways", g);
                d.Delete("searchControllers", x => x == c);
                q["used"] = true;
                return Fields(("result", true), ("message", ""), ("dic", Fields(("group_id", groupId))));
            };
            // The app asks with the board AP's MAC as "AA-BB-..."; the server matches it whatever the separator.
            h["Gateway/GetSearchControllerAsync"] = (d, b) =>
                new JArray(d.Where("searchControllers", g => S(g, "mac_address").Replace(":", "-") == S(b, "mac_address").Replace(":", "-")));
            h["Gateway/AddController"] = (d, b) =>
            {
                var c = d.Find("searchControllers", x => S(x, "mac_address") == S(b, "mac_address"));
                if (c == null || d.Find("gateways", g => S(g, "mac_address") == S(b, "mac_address")) != null) return false;
                var g = (JObject)c.DeepClone();
                g["addr"] = S(b, "controller_addr");
                g["controllerName"] = S(b, "controller_name");
                g["store_id"] = S(b, "store_id");
                g["ssid"] = S(b, "ssid");
                g["networkType"] = b["network_type"];
                g["position"] = d.Table("gateways").Count;
                d.Add("gateways", g);
                d.Delete("searchControllers", x => x == c);
                return true;
            };
            #endregion

            #region Group, Store
            h["Group/GetListAsync"] = (d, b) =>
            {
                var user = d.Find("users", u => S(u, "userID") == S(b, "user_id"));
                return new JArray(d.Where("groups", g => user != null && S(g, "store_id") == S(user, "store_id")).OrderBy(g => I(g, "position")));
            };
            h["Group/GetListCCTVAsync"] = (d, b) => new JArray(d.Where("cctvs", c => S(c, "groupID") == S(b, "group_id")));
            Func<ShopData, JObject, JToken> groupUnits = (d, b) => Units(d, b, u =>
                (S(b, "group_id") == "" || S(u, "group_id") == S(b, "group_id")) &&
                (S(b, "mac_address") == "" || S(u, "mac_address") == S(b, "mac_address")));
            h["Group/GetViewListUnitAsync"] = groupUnits;
            h["Group/GetViewListUnit2Async"] = groupUnits;
            h["Store/GetListUnitAsync"] = groupUnits;
            h["Group/DelGroupUnitList"] = (d, b) =>
            {
                int n = 0;
                foreach (var item in List(b))
                    n += d.Update("units", u => SameUnit(u, item), Fields(("group_id", "")));
                return n > 0;
            };
            h["Group/SetGroupUnitList"] = (d, b) =>
            {
                var list = List(b);
                int n = 0;
                for (int i = 0; i < list.Count; i++)
                    n += d.Update("units", u => SameUnit(u, list[i]), Fields(("position", i)));
                return n > 0;
            };
            #endregion

            #region Unit485, Relay, IR
            h["Unit485/GetInformationUnitID"] = (d, b) =>
                d.Find("unit485", x => S(x, "macAddress") == S(b, "mac_address") && S(x, "unitAddress") == S(b, "unit_id"));
            // The addresses in use are those of the RS-485 units stored on the gateway.
            h["Unit485/GetList"] = (d, b) => new JArray(d.Where("units", u => S(u, "mac_address") == S(b, "mac_address") && S(u, "eUnitLocation") == "UNIT485")
                .GroupBy(u => I(u, "iUnit_id")).Select(g => Fields(("macAddress", S(g.First(), "mac_address")), ("addr", g.Key.ToString()), ("unitAddress", g.Key),
                    ("unitTypeKey", S(g.First(), "unit_type")), ("unitValue", I(g.First(), "unit_value")))));
            Func<JObject, JObject> unitFields = b =>
            {
                var f = Fields(("unit_name", S(b, "unit_name")), ("unit_type", S(b, "unit_type")), ("eUnitType", S(b, "unit_type")),
                    ("unit_group", S(b, "unit_group")), ("eRelayType", S(b, "relay_type")), ("relayStateKey", S(b, "state_desc_key")),
                    ("io_toggle_time", I(b, "relay_action_time")), ("isUseConfirm", B(b, "use_confirm")), ("isUseFadeIn", B(b, "use_fade_in")),
                    ("purposeKey", S(b, "relay_action")), ("nodePurpose", Fields(("Key", S(b, "relay_action")), ("codeValue", S(b, "relay_action")))),
                    ("ref_mac_address", S(b, "ref_mac_address")), ("ref_info", b["ref_info"]), ("ref_calc", b["ref_calc"]),
                    ("ref_value_multiple", I(b, "ref_value_multiple")));
                return f;
            };
            h["Unit485/Add"] = (d, b) =>
            {
                string mac = S(b, "mac_address"), id = S(b, "unit_seq");
                if (d.Find("gateways", g => S(g, "mac_address") == mac) == null ||
                    d.Find("units", u => S(u, "mac_address") == mac && S(u, "unit_id") == id && S(u, "unit_type") == S(b, "unit_type") &&
                        I(u, "req_start_address") == I(b, "code_value2")) != null)
                    return false;
                var u = Fields(("unit_id", id), ("iUnit_id", int.TryParse(id, out var n) ? n : 0), ("mac_address", mac),
                    ("eUnitLocation", "UNIT485"), ("store_id", StoreOf(d, b)), ("group_id", ""), ("position", d.Table("units").Count),
                    ("isConnectionState", true), ("isTimeOut", false), ("isRelayState", false), ("expire_date", DateTime.Now.AddYears(1).ToString("yyyy-MM-dd")),
                    ("create_time", DateTime.Now.ToString("yyyyMMddHHmmss")), ("reg_val", 0), ("ir_code", I(b, "ir_code")),
                    ("unit_correction_value", I(b, "turn_on_time")), ("function", I(b, "code_value")), ("req_start_address", I(b, "code_value2")),
                    ("req_length", I(b, "code_value3")),
                    ("ctrl485ControlCommand", new JArray()), ("codeValue", S(b, "code_value")), ("codeValue2", S(b, "code_value2")),
                    ("codeValue3", S(b, "code_value3")));
                u.Merge(unitFields(b));
                d.Add("units", u);
                return true;
            };
            h["Unit485/Update"] = (d, b) =>
            {
                // The unit is the one at the request's start address (code_value2), as Unit485/Delete matches it.
                var f = unitFields(b);
                f["unit_correction_value"] = I(b, "motor_speed");
                f["ir_code"] = I(b, "ir_code");
                return d.Update("units", u => SameUnit(u, Fields(("mac_address", S(b, "mac_address")), ("unit_id", S(b, "unit_id")),
                    ("req_start_address", I(b, "code_value2")))), f) > 0;
            };
            h["Unit485/Delete"] = (d, b) => d.Delete("units", u => SameUnit(u, b["unit"])) > 0;

            h["Relay/GetList"] = (d, b) => new JArray(d.Where("relays", r => S(r, "macAddress") == S(b, "mac_address") &&
                (S(b, "use_flag") == "" || S(r, "useFlag") == S(b, "use_flag"))).OrderBy(r => I(r, "position")));
            h["Relay/Update"] = (d, b) =>
            {
                string mac = S(b, "mac_address");
                int seq = I(b, "relay_seq");
                if (d.Update("relays", r => S(r, "macAddress") == mac && I(r, "relaySeq") == seq,
                        Fields(("unit_name", S(b, "unit_name")), ("useFlag", S(b, "use_flag")), ("relayType", S(b, "relay_type")))) == 0)
                    return false;
                // A relay put out of use ("N") no longer has a unit.
                if (S(b, "use_flag") == "N")
                {
                    d.Delete("units", u => S(u, "mac_address") == mac && S(u, "eUnitLocation") == "IN" && I(u, "iUnit_id") == seq);
                    return true;
                }
                var f = unitFields(b);
                if (d.Update("units", u => S(u, "mac_address") == mac && S(u, "eUnitLocation") == "IN" && I(u, "iUnit_id") == seq, f) == 0)
                {
                    var u = Fields(("unit_id", seq.ToString()), ("iUnit_id", seq), ("mac_address", mac), ("eUnitLocation", "IN"),
                        ("store_id", StoreOf(d, b)), ("group_id", ""), ("position", d.Table("units").Count), ("isConnectionState", true),
                        ("isRelayState", false), ("expire_date", DateTime.Now.AddYears(1).ToString("yyyy-MM-dd")),
                        ("create_time", DateTime.Now.ToString("yyyyMMddHHmmss")), ("stateOnDesc", "켜짐"), ("stateOffDesc", "꺼짐"));
                    u.Merge(f);
                    d.Add("units", u);
                }
                return true;
            };

            h["IR/GetListIRInfoAsync"] = (d, b) => new JArray(d.Where("irinfo", i =>
                (S(b, "ir_product") == "" || S(i, "ir_product") == S(b, "ir_product")) &&
                (S(b, "ir_maker") == "" || S(i, "ir_maker") == S(b, "ir_maker")) &&
                (S(b, "ir_remocon") == "" || S(i, "ir_remocon") == S(b, "ir_remocon"))));
            h["IR/GetInfoFromIRCode"] = (d, b) => d.Find("irinfo", i => S(i, "ir_code") == S(b, "ir_code"));
            h["IR/GetInformation"] = (d, b) =>
            {
                var u = d.Find("units", x => S(x, "mac_address") == S(b, "mac_address") && S(x, "unit_id") == S(b, "unit_id"));
                var i = u == null ? null : d.Find("irinfo", x => I(x, "ir_code") == I(u, "ir_code"));
                if (i == null) return null;
                return Fields(("ir_code", I(i, "ir_code")), ("ir_product", S(i, "ir_product")), ("ir_product_value", S(i, "ir_product")),
                    ("ir_maker", S(i, "ir_maker")), ("ir_maker_value", S(i, "ir_maker")), ("ir_remocon", S(i, "ir_remocon")),
                    ("ir_remocon_value", S(i, "ir_remocon")));
            };
            h["IR/AddFromIRInfo"] = (d, b) =>
            {
                string mac = S(b, "mac_address");
                if (d.Find("gateways", g => S(g, "mac_address") == mac) == null) return false;
                int id = 100 + d.Table("units").Count;
                while (d.Find("units", u => S(u, "mac_address") == mac && I(u, "iUnit_id") == id) != null) id++;
                var info = d.Find("irinfo", i => I(i, "ir_code") == I(b, "ir_code"));
                var unit = Fields(("unit_id", id.ToString()), ("iUnit_id", id), ("mac_address", mac), ("unit_name", S(b, "unit_name")),
                    ("unit_type", S(b, "unit_type")), ("eUnitType", S(b, "unit_type")), ("eUnitLocation", "IN"), ("ir_code", I(b, "ir_code")),
                    ("ir_num", I(b, "seq")), ("ir_action_name", S(info, "comments")), ("isUseConfirm", B(b, "use_confirm")),
                    ("ref_mac_address", S(b, "ref_mac_address")), ("ref_info", b["ref_info"]), ("ref_calc", b["ref_calc"]),
                    ("store_id", StoreOf(d, b)), ("group_id", ""), ("position", d.Table("units").Count), ("isConnectionState", true),
                    ("expire_date", DateTime.Now.AddYears(1).ToString("yyyy-MM-dd")), ("create_time", DateTime.Now.ToString("yyyyMMddHHmmss")));
                d.Add("units", unit);
                return true;
            };
            h["IR/Update"] = (d, b) => d.Update("units", u => S(u, "mac_address") == S(b, "mac_address") && S(u, "unit_id") == S(b, "unit_id"),
                Fields(("ir_code", I(b, "ir_code")), ("ir_num", I(b, "seq")), ("unit_name", S(b, "unit_name")), ("isUseConfirm", B(b, "use_confirm")),
                    ("ref_mac_address", S(b, "ref_mac_address")), ("ref_info", b["ref_info"]), ("ref_calc", b["ref_calc"]))) > 0;
            h["IR/Delete"] = (d, b) => d.Delete("units", u => S(u, "mac_address") == S(b, "mac_address") &&
                S(u, "unit_id") == S(b, "unit_id") && S(u, "unit_type") == S(b, "unit_type")) > 0;
            h["IR/GetListAdcTemporarily"] = (d, b) => new JArray(d.Where("irAdc", a => S(a, "macAddress") == S(b, "mac_address")));
            h["IR/DeleteIRAdcTemporarily"] = (d, b) =>
            {
                d.Delete("irAdc", a => S(a, "macAddress") == S(b, "mac_address"));
                return d.Find("gateways", g => S(g, "mac_address") == S(b, "mac_address")) != null;
            };
            #endregion

            #region Schedule, Notice, Info, User, AutoMode
            h["Schedule/GetUnit485Schedule"] = (d, b) =>
                new JArray(d.Where("schedules485", s => S(s, "store_id") == StoreOf(d, b)).OrderBy(s => I(s, "position")));
            h["Schedule/Unit485UpdateFlagListAsync"] = (d, b) =>
            {
                var list = List(b);
                int n = 0;
                for (int i = 0; i < list.Count; i++)
                    n += d.Update("schedules485", s => S(s, "ScheduleKey") == S(list[i], "ScheduleKey"),
                        Fields(("useManager", B(list[i], "useManager")), ("position", i)));
                return n == list.Count;
            };
            h["Schedule/DeleteUnit485"] = (d, b) => d.Delete("schedules485", s => S(s, "ScheduleKey") == S(b, "schedule_key")) > 0;

            h["Notice/GetNoticeListAsync"] = (d, b) =>
                new JArray(d.Where("notices", n => S(n, "userID") == S(User(d, b), "userID")).OrderByDescending(n => S(n, "noticeDTTM")));
            h["Notice/NoticeRead"] = (d, b) =>
                d.Update("notices", n => S(n, "noticeDTTM") == S(b, "noticeDTTM") && S(n, "userID") == S(User(d, b), "userID"),
                    Fields(("readYN", true))) > 0;

            h["Info/CodeDictionary"] = (d, b) => new JArray(d.Where("codes", c => S(c, "groupKey") == "").OrderBy(c => S(c, "codeType")).ThenBy(c => I(c, "position")));
            h["Info/GetDateTime"] = (d, b) => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            h["Info/CodeDictionaryGroup"] = (d, b) => new JArray(d.Where("codes", c => S(c, "groupKey") != ""));

            h["User/GetListUserFromPhone"] = (d, b) => new JArray(d.Where("users", u => S(u, "phone") == S(b, "login_phone")));
            h["User/GetListAuthStoreFromUserIDPhone"] = (d, b) => d.Find("users", u => S(u, "userID") == S(b, "user_id"));
            h["User/GetUserLogout"] = (d, b) => User(d, b) != null;

            h["AutoMode/GetInformation"] = (d, b) =>
                d.Find("rules", r => S(r, "macAddress") == S(b, "mac_address") && S(r, "eventKey") == S(b, "event_key"));
            Func<ShopData, JObject, JToken> ruleAdd = (d, b) =>
            {
                var n = (JObject)b["node"];
                if (n == null || d.Find("gateways", g => S(g, "mac_address") == S(n, "macAddress")) == null ||
                    d.Find("rules", r => S(r, "macAddress") == S(n, "macAddress") && S(r, "eventKey") == S(n, "eventKey")) != null)
                    return false;
                var rule = (JObject)n.DeepClone();
                rule.Remove("nodeGateway");
                // The chosen method comes as nodeUnitAction.nodePurposeNew; the rule keeps its key as actionKey.
                rule["actionKey"] = n["nodeUnitAction"]?["nodePurposeNew"]?["Key"] ?? n["actionKey"];
                rule.Remove("nodeUnitAction");
                // The server keeps the condition register's signed value beside the raw one.
                rule["newOrderRegValue"] = (short)I(n, "orderRegValue");
                d.Add("rules", rule);
                // A rule shows on the dashboard as an AUTO_MODE tile keyed by its eventKey.
                d.Add("units", Fields(("unit_id", S(n, "eventKey")), ("iUnit_id", 0), ("mac_address", S(n, "macAddress")),
                    ("unit_name", S(n, "actionName")), ("unit_type", "AUTO_MODE"), ("eUnitType", "AUTO_MODE"), ("eUnitLocation", "IN"),
                    ("isUseConfirm", B(n, "isUse")), ("isConnectionState", true), ("store_id", StoreOf(d, b)), ("group_id", S(n, "groupID")),
                    ("position", d.Table("units").Count), ("expire_date", DateTime.Now.AddYears(1).ToString("yyyy-MM-dd")),
                    ("create_time", DateTime.Now.ToString("yyyyMMddHHmmss"))));
                return true;
            };
            Func<ShopData, JObject, JToken> ruleUpdate = (d, b) =>
            {
                var n = (JObject)b["node"];
                var f = (JObject)n.DeepClone();
                f.Remove("nodeGateway");
                f["actionKey"] = n["nodeUnitAction"]?["nodePurposeNew"]?["Key"] ?? n["actionKey"];
                f.Remove("nodeUnitAction");
                f["newOrderRegValue"] = (short)I(n, "orderRegValue");
                d.Update("units", u => S(u, "mac_address") == S(n, "macAddress") && S(u, "unit_id") == S(n, "eventKey"),
                    Fields(("unit_name", S(n, "actionName"))));
                return d.Update("rules", r => S(r, "macAddress") == S(n, "macAddress") && S(r, "eventKey") == S(n, "eventKey"), f) > 0;
            };
            h["AutoMode/Add"] = ruleAdd;
            h["AutoMode/Add_New"] = ruleAdd;
            h["AutoMode/Update"] = ruleUpdate;
            h["AutoMode/Update_New"] = ruleUpdate;
            h["AutoMode/UpdateFlag"] = (d, b) => SetRuleFlag(d, b, false);
            h["AutoMode/UpdateFlag_New"] = (d, b) => SetRuleFlag(d, b, false);
            h["AutoMode/UpdateFlag_New_NO_RECONNECT"] = (d, b) => SetRuleFlag(d, b, false);
            h["AutoMode/UpdateFlag_Group"] = (d, b) => SetRuleFlag(d, b, true);
            h["AutoMode/UpdateFlag_New_Group"] = (d, b) => SetRuleFlag(d, b, true);
            #endregion

            return h;
        }
    }
}
