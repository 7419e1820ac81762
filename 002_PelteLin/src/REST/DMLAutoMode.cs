/*
 * Wraps the AutoMode server calls. Each method posts through FuncHttpUtilManager.Post with a
 * constant area and an action name equal to the method's name, then returns the reply unchanged.
 * Every write method sends the whole NodeModeSetting as the node field, so the server receives the
 * rule's full state rather than only the changed fields. The caller picks which variant to call.
 */
using PelteLin.Common;
using PelteLin.Models;

namespace PelteLin.REST
{
    /// <summary>
    /// 자동 제어 규칙. _New 는 LORA_GW, GW_PC 게이트웨이용, NO_RECONNECT 는 펌웨어 8.71 이상용.
    /// </summary>
    public class DMLAutoMode
    {
        /// <summary>
        /// Area name passed as the first argument of every call below.
        /// </summary>
        private const string AREA = "AutoMode";

        public static NodeModeSetting GetInformation(string pMacAddress, string pEventKey)
        {
            // Sends only the MAC address and event key, and returns whatever Post gives back with
            // no fallback, so a null reply reaches the caller.
            return FuncHttpUtilManager.Post<NodeModeSetting>(AREA, "GetInformation", new { mac_address = pMacAddress, event_key = pEventKey });
        }

        #region "등록, 수정"
        public static bool Add(NodeModeSetting pNode)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "Add", new { node = pNode });
        }

        public static bool Add_New(NodeModeSetting pNode)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "Add_New", new { node = pNode });
        }

        public static bool Update(NodeModeSetting pNode)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "Update", new { node = pNode });
        }

        public static bool Update_New(NodeModeSetting pNode)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "Update_New", new { node = pNode });
        }
        #endregion

        #region "사용 여부"
        public static bool UpdateFlag(NodeModeSetting pNode)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "UpdateFlag", new { node = pNode });
        }

        public static bool UpdateFlag_New(NodeModeSetting pNode)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "UpdateFlag_New", new { node = pNode });
        }

        public static bool UpdateFlag_New_NO_RECONNECT(NodeModeSetting pNode)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "UpdateFlag_New_NO_RECONNECT", new { node = pNode });
        }

        public static bool UpdateFlag_Group(NodeModeSetting pNode)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "UpdateFlag_Group", new { node = pNode });
        }

        public static bool UpdateFlag_New_Group(NodeModeSetting pNode)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "UpdateFlag_New_Group", new { node = pNode });
        }
        #endregion
    }
}
