/*
 * Static wrappers for the server's IR area. Each method posts one named action through
 * FuncHttpUtilManager, using the AREA constant and an anonymous object of snake_case fields, and
 * returns the decoded result. List calls turn a null result into an empty list, so callers can
 * iterate without a null check. Single-object calls pass null through unchanged.
 * GetListAdcTemporarily reads the ADC values a board uploaded for a MAC address and
 * DeleteIRAdcTemporarily clears them; the class keeps no state between the two calls.
 */
using PelteLin.Common;
using PelteLin.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelteLin.REST
{
    /// <summary>
    /// IR 신호와 IR 유닛.
    /// </summary>
    public class DMLIR
    {
        /// <summary>
        /// Area name sent with every call in this class; changing it retargets all of them at once.
        /// </summary>
        private const string AREA = "IR";

        public static async Task<List<NodeIRInfo>> GetListIRInfoAsync(string pProduct, string pMaker, string pRemocon)
        {
            // The three filters go out as ir_product, ir_maker and ir_remocon; a null awaited
            // result becomes an empty list.
            return await FuncHttpUtilManager.PostAsync<List<NodeIRInfo>>(AREA, "GetListIRInfoAsync",
                new { ir_product = pProduct, ir_maker = pMaker, ir_remocon = pRemocon }) ?? new List<NodeIRInfo>();
        }

        public static NodeIRInfo GetInfoFromIRCode(string pIRCode)
        {
            // Blocking call; if the post yields null, so does this, since there is no fallback
            // object.
            return FuncHttpUtilManager.Post<NodeIRInfo>(AREA, "GetInfoFromIRCode", new { ir_code = pIRCode });
        }

        public static NodeIR GetInformation(string p1, string pMacAddress, string p3, string pUnitID)
        {
            return FuncHttpUtilManager.Post<NodeIR>(AREA, "GetInformation", new { mac_address = pMacAddress, unit_id = pUnitID });
        }

        public static bool AddFromIRInfo(string pMacAddress, int pIRCode, string pIRName, int pSeq, string pUnitName, string pUseConfirm,
            string pUnitType, string pUnitGroup, string pRefMacAddress, object pRefInfo, object pRefCalc, int pRefValueMultiple)
        {
            // Here the IR code goes out as an int, while GetInfoFromIRCode takes the code as a
            // string.
            return FuncHttpUtilManager.Post<bool>(AREA, "AddFromIRInfo", new
            {
                mac_address = pMacAddress, ir_code = pIRCode, ir_name = pIRName, seq = pSeq, unit_name = pUnitName, use_confirm = pUseConfirm,
                unit_type = pUnitType, unit_group = pUnitGroup, ref_mac_address = pRefMacAddress, ref_info = pRefInfo, ref_calc = pRefCalc,
                ref_value_multiple = pRefValueMultiple
            });
        }

        public static bool Update(string pMacAddress, string pUnitID, int pIRCode, int pSeq, string pUnitName, int pFunction,
            string pUseConfirm, string pRefMacAddress, object pRefInfo, object pRefCalc, int pRefValueMultiple)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "Update", new
            {
                mac_address = pMacAddress, unit_id = pUnitID, ir_code = pIRCode, seq = pSeq, unit_name = pUnitName, function = pFunction,
                use_confirm = pUseConfirm, ref_mac_address = pRefMacAddress, ref_info = pRefInfo, ref_calc = pRefCalc,
                ref_value_multiple = pRefValueMultiple
            });
        }

        public static bool Delete(string pMacAddress, string pUnitID, string pUnitType)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "Delete", new { mac_address = pMacAddress, unit_id = pUnitID, unit_type = pUnitType });
        }

        /// <summary>
        /// 보드가 측정해 올린 IR ADC 값
        /// </summary>
        public static List<NodeIRADCTemporarily> GetListAdcTemporarily(string pMacAddress)
        {
            // A null result becomes an empty list, so a board with nothing uploaded reads as zero
            // values.
            return FuncHttpUtilManager.Post<List<NodeIRADCTemporarily>>(AREA, "GetListAdcTemporarily", new { mac_address = pMacAddress }) ?? new List<NodeIRADCTemporarily>();
        }

        public static bool DeleteIRAdcTemporarily(string pMacAddress)
        {
            return FuncHttpUtilManager.Post<bool>(AREA, "DeleteIRAdcTemporarily", new { mac_address = pMacAddress });
        }
    }
}
