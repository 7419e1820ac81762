/*
 * Holds the app-wide mutable state as static fields of one static class. Each field is created
 * when the class is first used, so every screen reads and writes the same instances. The nested
 * classes are plain field holders. Current carries the lists and live screen objects of what is on
 * display, User the sign-in flags, and Info the code lists that other helpers filter. PhoneInfo,
 * NetworkState and APConnect hold device and controller-registration data. No field is guarded by
 * a lock, so code on other threads shares the same objects with no coordination.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using PelteLin.Models;

namespace PelteLin.Common
{
    /// <summary>
    /// 앱 전체가 함께 쓰는 상태 (사용자, 현재 화면/그룹, 코드 사전, 휴대폰/네트워크 정보)
    /// </summary>
    public static class BeanFactory
    {
        #region "전역 상태"
        /// <summary>
        /// Stays null until a caller assigns it.
        /// </summary>
        public static Context activity;
        /// <summary>
        /// Replacing one of these objects, rather than changing its fields, gives later readers the
        /// new instance while anything holding the old reference keeps the old one.
        /// </summary>
        public static CurrentInfo Current = new CurrentInfo();
        public static UserInfo User = new UserInfo();
        public static CodeInfo Info = new CodeInfo();
        public static NotificationData NotificationInfo = new NotificationData();
        public static NetworkStateInfo NetworkState = new NetworkStateInfo();
        public static PhoneData PhoneInfo = new PhoneData();
        public static APConnectInfo APConnect = new APConnectInfo();
        #endregion

        #region "현재 상태"
        public class CurrentInfo
        {
            /// <summary>
            /// FuncControl.SpinnerGatewayList without a list argument reads this list; it starts
            /// empty, not null.
            /// </summary>
            public List<NodeGateway> listGateway = new List<NodeGateway>();
            /// <summary>
            /// Unlike the other lists, listGroup starts null, so readers must check it before use.
            /// </summary>
            public List<NodeGroup> listGroup;
            public NodeGroup nodeGroup = new NodeGroup();
            public NodeStore nodeStore = new NodeStore();
            public List<NodeUnit> listNodeUnit = new List<NodeUnit>();
            public List<NodeUnit> registerListUnit = new List<NodeUnit>();
            public List<NodeModeSetting> listMode = new List<NodeModeSetting>();
            /// <summary>
            /// References to live screen and control objects; they are null until assigned and keep
            /// those objects reachable while set.
            /// </summary>
            public MainActivity MainActivity;
            public PelteLin.Process.DeviceControl DeviceControl;
            public PelteLin.SubActivity.Fragments.ListMainGroup listMainGroup;
            public PelteLin.Adapters.ListGroupUnitAdapter.DeviceViewHolder deviceViewHolder;
            public SubActivity.Gateway.Add add;
            public SubActivity.Gateway.NetworkSetting add2;
        }
        #endregion

        #region "사용자"
        public class UserInfo
        {
            public string UserID = "";
            public bool AutoLogin;
            public bool AutoRefresh;
            public bool Setup;
            public bool Developer;
            public NodeUserAuth UserAuth = new NodeUserAuth();
        }
        #endregion

        #region "코드 사전"
        public class CodeInfo
        {
            public List<NodeCode> listCode = new List<NodeCode>();
            public List<NodeCode> listCodeGroup = new List<NodeCode>();
        }
        #endregion

        #region "알림"
        public class NotificationData
        {
            public string group_id = string.Empty;
            public string cctv_id = string.Empty;
        }
        #endregion

        #region "네트워크 / 휴대폰"
        public class NetworkStateInfo
        {
            public Android.Net.ConnectivityType NetworkType;
            public string NetworkName = "";
            public string RemoteCountry = "";
        }

        public class PhoneData
        {
            /// <summary>
            /// FuncAuth.CheckPhoneLastNumber compares against the last four characters of this
            /// string, so it needs at least four characters for any match.
            /// </summary>
            public string PhoneNumber = "";
            public string Manufacturer = "";
            public string Model = "";
            public string AndoridID = "";
            public string OSVersion = "";
            public string SDKLevel = "";
            public string IMEI = "";
        }
        #endregion

        #region "컨트롤러 등록 (AP 접속)"
        public class APConnectInfo
        {
            public BoardAPInfo BoardAP = new BoardAPInfo();
            public string SSID = "";
            public string Password = "";
            /// <summary>
            /// Starts as NONE, and eNetworkType as WIFI, until the registration flow sets them.
            /// </summary>
            public Const.eFirmwareType eFirmwareType = Const.eFirmwareType.NONE;
            public Const.eNetworkType eNetworkType = Const.eNetworkType.WIFI;

            /// <summary>
            /// Returns the field as it stands, NONE if it was never set.
            /// </summary>
            public Const.eFirmwareType getFirmwareType()
            {
                return eFirmwareType;
            }
        }

        public class BoardAPInfo
        {
            public string SSID = "";
            public string BSSID = "";

            /// <summary>
            /// 보드 AP 의 BSSID 를 "AA-BB-CC-DD-EE-FF" 형식으로
            /// </summary>
            public string macAddress()
            {
                // A null BSSID becomes an empty string; e.g. "a1:b2:c3:d4:e5:f6" becomes
                // "A1-B2-C3-D4-E5-F6", and a value already in dash form only has its case raised.
                return (BSSID ?? "").Replace(":", "-").ToUpper();
            }
        }
        #endregion
    }
}
