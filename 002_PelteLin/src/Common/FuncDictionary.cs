using System;
using System.Collections.Generic;
using System.Linq;
using PelteLin.Models;

namespace PelteLin.Common
{
    /// <summary>
    /// 코드 사전 (BeanFactory.Info.listCode / listCodeGroup) 찾기
    /// </summary>
    public static class FuncDictionary
    {
        /// <summary>
        /// pCodeType 의 코드 목록 (pIsViewFlag 이면 ViewFlag 가 켜진 코드만)
        /// </summary>
        public static List<NodeCode> InfoCodeList(Const.eCodeType pCodeType, bool pIsViewFlag = false)
        {
            try
            {
                return (BeanFactory.Info.listCode ?? new List<NodeCode>())
                    .Where(n => n.codeType == pCodeType.ToString() && (!pIsViewFlag || n.ViewFlag))
                    .ToList();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return new List<NodeCode>();
            }
        }

        /// <summary>
        /// pCodeType 에서 Key 가 pKey 인 코드 (없으면 null)
        /// </summary>
        public static NodeCode InfoCode(Const.eCodeType pCodeType, string pKey)
        {
            return InfoCodeList(pCodeType).Find(n => n.Key == pKey);
        }

        /// <summary>
        /// 유닛 종류(pGroupKey)별 코드 목록, 묶음(pGroup)으로 거른다.
        /// </summary>
        public static List<NodeCode> InfoCodeGroupList(Const.eCodeType pCodeType, string pGroupKey, Const.eCodeTypeGroup pGroup, bool pIsViewFlag = false)
        {
            try
            {
                return (BeanFactory.Info.listCodeGroup ?? new List<NodeCode>())
                    .Where(n => n.codeType == pCodeType.ToString() && n.groupKey == pGroupKey && n.groupType == pGroup.ToString() && (!pIsViewFlag || n.ViewFlag))
                    .ToList();
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
                return new List<NodeCode>();
            }
        }

        /// <summary>
        /// InfoCodeGroupList 에서 subKey 가 pSubKey 인 코드만
        /// </summary>
        public static List<NodeCode> InfoCodeGroupSubKeyList(Const.eCodeType pCodeType, string pGroupKey, Const.eCodeTypeGroup pGroup, Const.eCodeTypeSubKey pSubKey)
        {
            return InfoCodeGroupList(pCodeType, pGroupKey, pGroup).Where(n => n.subKey == pSubKey.ToString()).ToList();
        }
    }
}
