/*
 * Builds Android spinner adapters from code lists, gateways, RS-485 addresses, decimal formats and
 * IR catalogues, then preselects an entry. Every public filler builds a list and hands it to
 * Spinner<T>.ListValue. That method attaches a simple ArrayAdapter and sets the selection only
 * when the index is in range. Selection searches fall back to index 0 when nothing matches, and
 * most fillers log exceptions instead of throwing. The IR fillers fetch their lists from the
 * server synchronously, so each call waits on a network request before the spinner changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;
using PelteLin.Models;

namespace PelteLin.Common
{
    /// <summary>
    /// Spinner 채우기 (목록, 코드, 게이트웨이, 주소 ...)
    /// </summary>
    public static class FuncControl
    {
        #region "공통"
        /// <summary>
        /// 목록을 그 순서대로 spinner 에 넣고 pSelect 번째를 고른다. 넣었으면 true
        /// </summary>
        public class Spinner<T> where T : Java.Lang.Object
        {
            /// <summary>
            /// Only the spinner's Adapter and selection change. A null list gives an empty spinner,
            /// and a pSelect outside 0..Count-1 skips SetSelection but still returns true.
            /// </summary>
            public static bool ListValue(List<T> pList, ref Android.Widget.Spinner pSpinner, Context c, int pSelect = 0, Const.eAlignH pAlign = Const.eAlignH.Left)
            {
                try
                {
                    // ArrayAdapter shows each item's ToString text, so each item type decides its
                    // own label.
                    ArrayAdapter<T> adapter = new ArrayAdapter<T>(c, Android.Resource.Layout.SimpleSpinnerItem, pList ?? new List<T>());
                    adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    pSpinner.Adapter = adapter;

                    if (pSelect >= 0 && pSelect < adapter.Count)
                    {
                        pSpinner.SetSelection(pSelect);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    FuncLog.LogWrite(ex);
                    return false;
                }
            }

            /// <summary>
            /// Always preselects the first entry.
            /// </summary>
            public static bool ListValue(List<T> pList, ref Android.Widget.Spinner pSpinner, Context c, Const.eAlignH pAlign)
            {
                return ListValue(pList, ref pSpinner, c, 0, pAlign);
            }
        }
        #endregion

        #region "코드"
        /// <summary>
        /// 코드 목록, Key 가 pKey 인 항목을 고른다.
        /// </summary>
        public static void SpinnerCode(List<NodeCode> pList, ref Android.Widget.Spinner pSpinner, Context c, bool pIsDefault = false, string pKey = "", string pValue = "", Const.eAlignH pAlign = Const.eAlignH.Left)
        {
            try
            {
                List<NodeCode> list = pList ?? new List<NodeCode>();
                // A Key match wins, an empty pKey matches nothing, and codeValue is tried next.
                // E.g. Keys ["A","B"] with pKey "B" gives 1; pKey "" and pValue "" give -1, so
                // entry 0 is shown.
                int select = list.FindIndex(n => !string.IsNullOrEmpty(pKey) && n.Key == pKey);
                if (select < 0)
                {
                    select = list.FindIndex(n => !string.IsNullOrEmpty(pValue) && n.codeValue == pValue);
                }
                Spinner<NodeCode>.ListValue(list, ref pSpinner, c, Math.Max(select, 0), pAlign);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// 코드 사전의 pCodeType 목록, Key 가 pKey 인 항목을 고른다.
        /// </summary>
        public static void SpinnerCode(Const.eCodeType pCodeType, ref Android.Widget.Spinner pSpinner, Context c, string pKey, bool pIsDefault = false, Const.eAlignH pAlign = Const.eAlignH.Left)
        {
            // pKey feeds only the Key search; the codeValue fallback gets an empty value, which
            // never matches.
            SpinnerCode(FuncDictionary.InfoCodeList(pCodeType), ref pSpinner, c, pIsDefault, pKey, "", pAlign);
        }

        /// <summary>
        /// Does the same as the overload above, with the trailing parameters in a different order.
        /// </summary>
        public static void SpinnerCode_DefaultKey(Const.eCodeType pCodeType, ref Android.Widget.Spinner pSpinner, Context c, string pKey, Const.eAlignH pAlign = Const.eAlignH.Left, bool pIsDefault = false)
        {
            SpinnerCode(FuncDictionary.InfoCodeList(pCodeType), ref pSpinner, c, pIsDefault, pKey, "", pAlign);
        }

        /// <summary>
        /// 코드 목록, codeValue 가 pValue 인 항목을 고른다.
        /// </summary>
        public static void SpinnerCodeValue(List<NodeCode> pList, ref Android.Widget.Spinner pSpinner, Context c, string pValue, Const.eAlignH pAlign = Const.eAlignH.Left)
        {
            try
            {
                List<NodeCode> list = pList ?? new List<NodeCode>();
                // Unlike SpinnerCode, there is no empty check: a null pValue selects the first
                // item whose codeValue is null.
                int select = list.FindIndex(n => n.codeValue == pValue);
                Spinner<NodeCode>.ListValue(list, ref pSpinner, c, Math.Max(select, 0), pAlign);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// 글 목록 → 코드 (Key, codeValue 는 "0", "1", ...)
        /// </summary>
        public static void SpinnerNodeCodeText(ref Android.Widget.Spinner pSpinner, Context c, int pSelect, params string[] pTexts)
        {
            List<NodeCode> list = new List<NodeCode>();
            for (int i = 0; i < pTexts.Length; i++)
            {
                // Position doubles as Key and codeValue, so ("A","B","C") yields keys "0","1","2"
                // and pSelect picks by position.
                list.Add(new NodeCode { Key = i.ToString(), codeValue = i.ToString(), Description = pTexts[i] });
            }
            Spinner<NodeCode>.ListValue(list, ref pSpinner, c, pSelect);
        }
        #endregion

        #region "유닛"
        /// <summary>
        /// 릴레이 접점 (NO/NC)
        /// </summary>
        public static void SpinnerRelayType(ref Android.Widget.Spinner pSpinner, Context c, string pKey)
        {
            // eRelayType names serve as keys; any pKey other than "NO" or "NC" falls back to NO at
            // index 0.
            List<NodeCode> list = new List<NodeCode>
            {
                new NodeCode { Key = Const.eRelayType.NO.ToString(), codeValue = Const.eRelayType.NO.ToString(), Description = "NO (a접점)" },
                new NodeCode { Key = Const.eRelayType.NC.ToString(), codeValue = Const.eRelayType.NC.ToString(), Description = "NC (b접점)" },
            };
            SpinnerCode(list, ref pSpinner, c, false, pKey);
        }

        public static void SpinnerRelayType2(ref Android.Widget.Spinner pSpinner, Context c, string pKey)
        {
            // Builds the same list and selection as SpinnerRelayType.
            SpinnerRelayType(ref pSpinner, c, pKey);
        }

        /// <summary>
        /// 유닛 위치 (내부 IO, RS-485 는 pIs485 일 때)
        /// </summary>
        public static void SpinnerUnitLocation(ref Android.Widget.Spinner pSpinner, Context c, bool pIs485, string pKey)
        {
            List<NodeCode> list = new List<NodeCode>
            {
                new NodeCode { Key = Const.eUnitLocation.IN.ToString(), codeValue = Const.eUnitLocation.IN.ToString(), Description = "내부 (IO)" },
            };
            // Without pIs485 only the IO entry exists, so a saved UNIT485 key falls back to index
            // 0.
            if (pIs485)
            {
                list.Add(new NodeCode { Key = Const.eUnitLocation.UNIT485.ToString(), codeValue = Const.eUnitLocation.UNIT485.ToString(), Description = "외부 (RS-485)" });
            }
            SpinnerCode(list, ref pSpinner, c, false, pKey);
        }

        /// <summary>
        /// RS-485 주소 pMin ~ pMax. pIsUnused 이면 이미 쓰는 주소는 뺀다 (pSelect 는 남긴다).
        /// </summary>
        public static void Spinner485Addr(List<NodeUnit485> pListUnit485, ref Android.Widget.Spinner pSpinner, Context c, int pSelect, int pMin = 1, int pMax = 255, bool pIsUnused = false)
        {
            try
            {
                List<NodeUnit485> list = new List<NodeUnit485>();
                int select = 0;
                for (int addr = pMin; addr <= pMax; addr++)
                {
                    // Keeping pSelect even when taken lets the current unit's own address stay
                    // selectable. E.g. pMin 1, pMax 5, taken {2,3} and pSelect 3 give 1,3,4,5 with
                    // index 1 selected.
                    if (pIsUnused && addr != pSelect && pListUnit485 != null && pListUnit485.Any(n => n.unitAddress == addr))
                    {
                        continue;
                    }
                    // If pSelect lies outside pMin..pMax, select stays 0 and the first address is
                    // shown.
                    if (addr == pSelect)
                    {
                        select = list.Count;
                    }
                    list.Add(new NodeUnit485 { unitAddress = addr, addr = addr.ToString() });
                }
                Spinner<NodeUnit485>.ListValue(list, ref pSpinner, c, select);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// 소수점 자리수 pMin ~ pMax
        /// </summary>
        public static void SpinnerDecimalPoint(ref Android.Widget.Spinner pSpinner, Context c, int pSelect, int pMin, int pMax)
        {
            List<NodeCode> list = new List<NodeCode>();
            int select = 0;
            for (int i = pMin; i <= pMax; i++)
            {
                if (i == pSelect)
                {
                    select = list.Count;
                }
                // The label is the format with i zeros after the point: pMin 0 and pMax 3 give
                // "0", "0.0", "0.00", "0.000", while Key holds the count.
                list.Add(new NodeCode { Key = i.ToString(), codeValue = i.ToString(), Description = i == 0 ? "0" : "0." + new string('0', i) });
            }
            Spinner<NodeCode>.ListValue(list, ref pSpinner, c, select);
        }

        /// <summary>
        /// 참조 값 연산
        /// </summary>
        public static void SpinnerArithmeticOperationType(ref Android.Widget.Spinner pSpinner, Context c, Const.eArithmeticOperation pSelect)
        {
            List<NodeArithmeticOperation> list = new List<NodeArithmeticOperation>();
            foreach (Const.eArithmeticOperation op in Enum.GetValues(typeof(Const.eArithmeticOperation)))
            {
                list.Add(new NodeArithmeticOperation { eArithmeticOperation = op });
            }
            // Builds one entry per enum member in declared order; a pSelect not found falls back
            // to entry 0.
            Spinner<NodeArithmeticOperation>.ListValue(list, ref pSpinner, c, Math.Max(list.FindIndex(n => n.eArithmeticOperation == pSelect), 0));
        }
        #endregion

        #region "게이트웨이"
        /// <summary>
        /// 게이트웨이 목록 (BeanFactory.Current.listGateway), pIsAll 이면 맨 앞에 "전체"
        /// </summary>
        public static void SpinnerGatewayList(ref Android.Widget.Spinner pSpinner, Context c, bool pIsAll, string pMacAddress)
        {
            // Reads the shared gateway list from BeanFactory.Current.
            SpinnerGatewayList(ref pSpinner, c, BeanFactory.Current.listGateway, pIsAll, pMacAddress);
        }

        public static void SpinnerGatewayList(ref Android.Widget.Spinner pSpinner, Context c, List<NodeGateway> pList, bool pIsAll, string pMacAddress)
        {
            try
            {
                // A new list is built, so the "전체" entry never enters the shared listGateway.
                List<NodeGateway> list = new List<NodeGateway>();
                if (pIsAll)
                {
                    // The search below cannot match this empty MAC, but it sits at the fallback
                    // index 0, so "전체" shows whenever pMacAddress is empty or unknown.
                    list.Add(new NodeGateway { mac_address = "", controllerName = "전체" });
                }
                if (pList != null)
                {
                    list.AddRange(pList);
                }
                int select = list.FindIndex(n => !string.IsNullOrEmpty(pMacAddress) && n.mac_address == pMacAddress);
                Spinner<NodeGateway>.ListValue(list, ref pSpinner, c, Math.Max(select, 0));
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }

        /// <summary>
        /// 사용자의 게이트웨이 목록 (서버는 BeanFactory.User.UserID 로 찾는다)
        /// </summary>
        public static void SpinnerGatewayList(string pUserID, ref Android.Widget.Spinner pSpinner, Context c, bool pIsAll)
        {
            // Fetches the list from the server on the calling thread and preselects index 0.
            SpinnerGatewayList(ref pSpinner, c, REST.DMLGateway.GetList(), pIsAll, "");
        }

        /// <summary>
        /// 게이트웨이 통신 방식 (순서 = NET_TYPE 값)
        /// </summary>
        public static void SpinnerNetworkType(ref Android.Widget.Spinner pSpinner, Context c, int pNetworkType)
        {
            // pNetworkType is used as the position, matching WIFI 0, LTE 1 and LAN 2 in
            // Const.eNetworkType; an out-of-range value skips the selection.
            SpinnerNodeCodeText(ref pSpinner, c, pNetworkType, "Wi-Fi", "LTE", "LAN");
        }

        /// <summary>
        /// 펌웨어 종류의 버전 목록, pSelect 번째를 고른다.
        /// </summary>
        public static void SpinnerFirmwareVersion(ref Android.Widget.Spinner pSpinner, Context c, string pFirmwareType, int pSelect)
        {
            try
            {
                // Keeps only FIRMWARE_VERSION codes whose groupKey equals pFirmwareType, in
                // code-list order; a non-numeric codeValue becomes 0 through ToInt.
                List<NodeFirmwareVersion> list = BeanFactory.Info.listCodeGroup
                    .Where(n => n.codeType == "FIRMWARE_VERSION" && n.groupKey == pFirmwareType)
                    .Select(n => new NodeFirmwareVersion { FirmwareData = n.codeValue.ToInt(), FirmwareName = n.Description })
                    .ToList();
                // pSelect is a list position, not a version number.
                Spinner<NodeFirmwareVersion>.ListValue(list, ref pSpinner, c, pSelect);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
        #endregion

        #region "적외선"
        /// <summary>
        /// 제품(pNodeIR.ir_product)의 제조사 목록
        /// </summary>
        public static void SpinneIRMaker(ref Android.Widget.Spinner pSpinner, Context c, NodeIR pNodeIR)
        {
            // Only the product narrows this query; repeated maker names are merged by
            // SpinnerIRCode.
            SpinnerIRCode(ref pSpinner, c, IRInfoList(pNodeIR.ir_product, "", "").Select(n => n.ir_maker));
        }

        /// <summary>
        /// 제품, 제조사의 리모컨 목록
        /// </summary>
        public static void SpinneIRRemocon(ref Android.Widget.Spinner pSpinner, Context c, NodeIR pNodeIR)
        {
            // Product and maker narrow the query; remote names are merged the same way.
            SpinnerIRCode(ref pSpinner, c, IRInfoList(pNodeIR.ir_product, pNodeIR.ir_maker, "").Select(n => n.ir_remocon));
        }

        /// <summary>
        /// 제품, 제조사, 리모컨의 신호 목록 (NodeIRInfo), pNodeIR.ir_code 인 신호를 고른다.
        /// </summary>
        public static void SpinnerIRSignal(ref Android.Widget.Spinner pSpinner, Context c, NodeIR pNodeIR)
        {
            List<NodeIRInfo> list = IRInfoList(pNodeIR.ir_product, pNodeIR.ir_maker, pNodeIR.ir_remocon);
            // Keeps the full NodeIRInfo items so the chosen entry still carries its code; an
            // unmatched ir_code selects the first signal.
            Spinner<NodeIRInfo>.ListValue(list, ref pSpinner, c, Math.Max(list.FindIndex(n => n.ir_code == pNodeIR.ir_code), 0));
        }

        private static List<NodeIRInfo> IRInfoList(string pProduct, string pMaker, string pRemocon)
        {
            try
            {
                // Task.Run with .Result makes the caller wait for the async REST call; a failure
                // arrives wrapped in an AggregateException, which is logged and turned into an
                // empty list.
                return System.Threading.Tasks.Task.Run(() => REST.DMLIR.GetListIRInfoAsync(pProduct, pMaker, pRemocon)).Result;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return new List<NodeIRInfo>();
            }
        }

        private static void SpinnerIRCode(ref Android.Widget.Spinner pSpinner, Context c, IEnumerable<string> pValues)
        {
            // Distinct keeps the first occurrence of each string in query order, and that string
            // fills Key, codeValue and Description alike; the first entry is always preselected.
            List<NodeCode> list = pValues.Distinct().Select(n => new NodeCode { Key = n, codeValue = n, Description = n }).ToList();
            Spinner<NodeCode>.ListValue(list, ref pSpinner, c, 0);
        }
        #endregion
    }
}
