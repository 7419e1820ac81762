/*
 * Holds one device unit as the server reports it, together with its screen state. eCardViewState
 * marks cards such as placeholders or ones flagged for deletion, and view is the Android view an
 * adapter binds. Type and version text live in string fields that JSON carries; the JsonIgnore
 * properties only convert them. DMLGroup sends the mac_address, unit_id and req_start_address of
 * these units back when deleting or reordering.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 장치(유닛) 하나: 서버의 유닛 정보와 화면 상태
    /// </summary>
    public class NodeUnit : Java.Lang.Object
    {
        public string unit_id { get; set; } = "";
        public int iUnit_id { get; set; }
        public string unit_name { get; set; } = "";
        public string unit_type { get; set; } = "";
        public string group_id { get; set; } = "";
        public string mac_address { get; set; } = "";
        public string ref_mac_address { get; set; } = "";
        public string board_name { get; set; } = "";
        public string create_time { get; set; } = "";
        public Const.eUnitLocation eUnitLocation { get; set; }
        public Const.eRelayType eRelayType { get; set; }
        /// <summary>
        /// Unlike NodeGateway, where the firmware type is derived from a string, here the firmware
        /// type is a stored enum property.
        /// </summary>
        public Const.eFirmwareType eFirmwareVersionType { get; set; }
        public Const.eUnitActionState eUnitActionState { get; set; }
        public Const.eCardViewState eCardViewState { get; set; }
        public int position { get; set; }
        public int sortType { get; set; }
        public int function { get; set; }
        public int address { get; set; }
        public int req_start_address { get; set; }
        public int req_length { get; set; }
        public int reg_val { get; set; }
        public int reg_val_2word { get; set; }
        public int unit_value { get; set; }
        public int io_toggle_time { get; set; }
        public int unit_correction_value { get; set; }
        public int ir_code { get; set; }
        public int ir_num { get; set; }
        public string ir_action_name { get; set; } = "";
        public bool isConnectionState { get; set; }
        public bool isTimeOut { get; set; }
        public bool isValidationOfExpiration { get; set; }
        public bool isUseConfirm { get; set; }
        public bool isUseFadeIn { get; set; }
        public bool isRelayState { get; set; }
        public string stateOnDesc { get; set; } = "";
        public string stateOffDesc { get; set; } = "";
        public string relayStateKey { get; set; } = "";
        public string purposeKey { get; set; } = "";
        public string firm_ver { get; set; } = "";
        public string unitVersion { get; set; } = "";
        /// <summary>
        /// These three start as empty objects, so a unit built by either constructor already has
        /// them.
        /// </summary>
        public NodeCode nodePurpose { get; set; } = new NodeCode();
        public NodeCode NodeCodeVer { get; set; } = new NodeCode();
        public List<NodeCode> ctrl485ControlCommand { get; set; } = new List<NodeCode>();
        public int ref_value { get; set; }
        public string ref_info { get; set; } = "";
        public string ref_calc { get; set; } = "";
        public int ref_info_address { get; set; }
        public int ref_info_function { get; set; }
        public int ref_info_start_address { get; set; }
        public int ref_info_sensorType { get; set; }
        public int ref_info_sensorNum { get; set; }
        public int ref_calc_arithmeticOperation { get; set; }
        public int ref_calc_arithmeticOperationValue { get; set; }

        /// <summary>
        /// Declaring the five-argument constructor removes C#'s implicit one. This keeps a public
        /// parameterless constructor for code, such as deserializers, that creates units without
        /// arguments.
        /// </summary>
        public NodeUnit()
        {
        }

        /// <summary>
        /// 화면의 빈 칸/추가 칸
        /// </summary>
        public NodeUnit(string pGroupID, Const.eCardViewState pCardViewState, Const.eUnitType pUnitType, string pUnitName, int pPosition)
        {
            group_id = pGroupID;
            eCardViewState = pCardViewState;
            // Goes through the eUnitType setter, which stores the enum member's name in unit_type.
            eUnitType = pUnitType;
            unit_name = pUnitName;
            position = pPosition;
        }


        [JsonIgnore]
        public Const.eUnitType eUnitType
        {
            // Empty, null or unknown unit_type text yields NONE, so a unit made by the
            // parameterless constructor reports NONE until unit_type is set.
            get { return Enum.TryParse(unit_type, out Const.eUnitType e) ? e : Const.eUnitType.NONE; }
            set { unit_type = value.ToString(); }
        }

        [JsonIgnore]
        public double firm_ver_f
        {
            get { return firm_ver.ToDouble(); }
            set { firm_ver = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        [JsonIgnore]
        public double unitVersion_f
        {
            // Same conversion as firm_ver_f, applied to unitVersion.
            get { return unitVersion.ToDouble(); }
            set { unitVersion = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// 목록에서 이 유닛을 보여 주는 뷰 (어댑터가 넣는다)
        /// </summary>
        [JsonIgnore]
        public Android.Views.View view { get; set; }

        public override string ToString()
        {
            // Display text is unit_name alone, so placeholder cards show the name passed to the
            // five-argument constructor.
            return unit_name;
        }
    }
}
