/*
 * Gathers the shared number constants and enums, a one-step unit-number mapping and a result
 * holder. Several helpers turn enum members into strings with ToString, such as relay contact
 * types, unit locations and the schedule unit type sent to the server. A renamed member therefore
 * changes the text that is sent or matched. Where a member's position is used as a value, as with
 * eNetworkType against the network spinner, reordering members changes the meaning of the numbers.
 */
using System;
using System.Collections.Generic;

namespace PelteLin.Common
{
    /// <summary>
    /// The app's shared enums and constants; enum names double as the server's code keys.
    /// </summary>
    public static class Const
    {
        #region "상수"
        /// <summary>
        /// Each constant equals the number in its name.
        /// </summary>
        public const int NUM_5 = 5;
        public const int NUM_6 = 6;
        public const int NUM_10 = 10;
        public const int NUM_100 = 100;
        public const int NUM_1000 = 1000;
        #endregion

        #region "Enum"
        /// <summary>
        /// Members without explicit values are numbered from 0 in declaration order, so NONE is 0
        /// here and in every enum below that begins with NONE or None.
        /// </summary>
        public enum eWorkMode { NONE, Normal, ACTION, EDIT, DELETE, MORE }
        public enum eSaveKey { IgnoreBatteryOptimization, USER_ID, USER_PASSWORD, action_group_id, list_mac_address, unit_address, unit_location, unit_type, widget_configure_gateway, widget_configure_user_id, widget_func, widget_key, widget_mac_address, widget_reg_addr, widget_unit_type }
        /// <summary>
        /// Member names serve as unit type strings; FuncCommand sends SCHEDULE_UNIT485 by its name,
        /// so renaming a member changes the text sent.
        /// </summary>
        public enum eUnitType { NONE, BLANK, ADD, ALS20, AUTONICS_THD, AUTO_MODE, AUTO_MODE_NEW, CNT_TM100, CNT_TMC100, CONOTEC_TEMP, CONOTEC_TEMP_HUMI, CWT_SAQ, DESSICANT, DI_D04, DI_W06, DSFOX_XR10, DUAL, EC10_SOIL_C, ECTHNKPH_N01_TR_2, ENVIRONMENTAL_MON, ENVIRONMENT_SENSOR, ENVIRONMENT_SENSOR_COMPLEX, ENVIRONMENT_SENSOR_HUMIDITY, ENVIRONMENT_SENSOR_TEMPERATURE, ENV_TEMP_HUMI, EXT, FND_4DIGIT, FND_6DIGIT, FOX_2001FR, FOX_300AR1, FOX_8300R1, FS_600R, FTM01, FX_R4, GTX32C, GTX50, HUMIDIFIERS, ICTS_TEMP, IR, IR_1CH, IR_REMOCON, IS_TM_485_NH_200, JF_PRESSURE, KD5870B, LSLV_G100, LSLV_IP20, LSLV_KEYPAD, LSLV_S100, LS_ELECTRIC_SENSOR, MC_220, MOTOR_CONTROL, MOTOR_MTC485_AC, MOTOR_MTC485_DC, MT_5AC, MT_5DC, MT_8DC, MT_FDC, P5507, PAC, PC_CONTROL, PE_300, pE_200A, PR_3000_FSJT_N01, PR_3000_FXJT_N01, PYR20, RAPTOR, RELAY, RELAY_CONTROL, RELAY_SIMPLE, RM_30L, RM_3C, RM_4C, RM_5C2, RM_8C, RS_CO2_N01_2, SAFETY, SA_IR1, SCHEDULE_IR, SCHEDULE_RELAY, SCHEDULE_UNIT485, SENSOR, SM7870B, SM_420, SM_BCT, SM_HUMI, TX_R4_16, UNIT485_1, UNIT485_2, UNIT485_3, VENTILATION, VRF, V_485, V_485_2, V_485_LEN2, V_485_SAVE, V_485_SAVE_2, WANGJO_RELAY8, WANGJO_STAND, WANGJO_VRV, WEATHER, WIND_DIRECTION, WIND_SPEED, XKC_Y25_RS485, ZL_7850R, ZTS_300AL_RA_N01 }
        /// <summary>
        /// FuncControl.SpinnerUnitLocation uses these names as both Key and codeValue, so saved
        /// selections are matched by name.
        /// </summary>
        public enum eUnitLocation { IN, UNIT485 }
        public enum eUnitGroup { POWER, SENSOR, IR, EXT, UNIT485 }
        public enum eFirmwareType { NONE, LORA_GW, GW_PC, GW_485, GW_485_AI, RMPW_1LAYER, RMPW_1LAYER_GW, MB_10A, MB_12A, SA_IR1, SA_30C }
        public enum eFirmUpdateFlag { Ready, WorkInProgress, WorkComplete }
        /// <summary>
        /// Order matters: SpinnerNetworkType lists "Wi-Fi", "LTE", "LAN" at positions 0, 1, 2,
        /// which line up with WIFI, LTE and LAN here.
        /// </summary>
        public enum eNetworkType { WIFI, LTE, LAN }
        public enum eEnvironmentSensor { None, NOT_USED, SUPPLY, WATERLEVEL, TEMPERATURE, TEMPERATURE_HUMIDITY, ILLUMINATION }
        /// <summary>
        /// Passed as the command argument to DMLGateway.CommandController; FuncCommand uses
        /// SEND_IR, SEND_485_IR and SET_IO.
        /// </summary>
        public enum eCMDPowerController { UPDATE, GET_ADC_VALUE, RECONNECT, NET_TYPE, REFRESH_AP, RESET, INIT_SENS, SEND_485_IR, SEND_IR, SET_IO }
        public enum eUnitV485Action { BUTTON, DATA }
        public enum eCtrl485Command { SETTING }
        public enum eUnitActionState { STOP, UP, DOWN, ONON, LocalOff, ManualUp, ManualDown }
        public enum eModeClassify { EVENT, ALARM }
        public enum eMode { ADD, UPDATE, COPY, DELETE, INFO }
        public enum eAlignH { Left }
        public enum eCardViewState { NORMAL, BLANK, DELETE }
        public enum eUnitDivision { Always, Sensor, Action }
        public enum eUnitRelayAction { NORMAL, OFF, ON, TOGGLE, SETTING_ACTION, DELAY_NORMAL, DELAY_CHANGE, DELAY_ONLY, DELAY_CHANGE_ONLY, ONON, ONOFF, OFFON, OFFOFF, BUTTON_ON, BUTTON_OFF, BUTTON_ON_SEC, BUTTON_OFF_SEC, BUTTON_ON_MIN, BUTTON_OFF_MIN, BUTTON_ON_10SEC, BUTTON_OFF_10SEC, ACTION_KEEP, ACTION_KEEP_100MS, ACTION_KEEP_100MS_SEC, ACTION_KEEP_100MS_MIN, ACTION_KEEP_100MS_10SEC, ACTION_KEEP_SEC_100MS, ACTION_KEEP_SEC_MIN, ACTION_KEEP_SEC_10SEC, ACTION_KEEP_MIN, ACTION_KEEP_MIN_100MS, ACTION_KEEP_MIN_SEC, ACTION_KEEP_MIN_10SEC, ACTION_KEEP_10SEC, ACTION_KEEP_10SEC_100MS, ACTION_KEEP_10SEC_SEC, ACTION_KEEP_10SEC_MIN, ACTION_STOP_100MS, ACTION_STOP_SEC, ACTION_STOP_MIN }
        public enum eUnitMotorAction { UP, DOWN, STOP, UP_STOP, DOWN_STOP, UP_STOP_S, DOWN_STOP_S, UP_STOP_M, DOWN_STOP_M }
        public enum eScheduleActionType { None, IR, IR_485, Relay, Unit485, Virtual485 }
        public enum eComparisonCondtion { Equal }
        public enum eAlarmTarget { Y, M, N, C }
        /// <summary>
        /// Chooses which list FuncDictionary.InfoCodeList returns for the code spinners.
        /// </summary>
        public enum eCodeType { UNIT_TYPE, STATUS_ITEM_GROUP, CTRL_485_TYPE, ENVIRONMENT_SENSOR, INVETER_ACTION, INVETER_ACTION_AUTO, IR_LIST, IR_PRODUCT, MOTOR_ACTION, MOTOR_ACTION_AUTO, MOTOR_CONTROL, RELAY_ACTION, RELAY_ACTION_AUTO, RELAY_ACTION_METHOD, RELAY_ACTION_RM_30L, RELAY_ACTION_WJ_RELAY8, SETTING, UNIT_STATE_DESC, V485_ACTION }
        public enum eCodeTypeGroup { DIRECTION, COMMAND, COMMAND_VAL }
        public enum eCodeTypeSubKey { NONE, REQUEST }
        public enum eUnitTypeGroup { ACTION }
        /// <summary>
        /// Values are set explicitly, so reordering these members does not change their numbers.
        /// </summary>
        public enum eSubKeyActionUnitRelay { RELAY12 = 1, RELAY1 = 0x100, RELAY2 = 0x200 }
        public enum eRelayActinoRM30L { NONE, TOGGLE, BUTTON_ON, BUTTON_OFF, ACTION_KEEP, ACTION_KEEP_100MS, ACTION_KEEP_100MS_SEC, ACTION_KEEP_100MS_MIN, ACTION_KEEP_100MS_10SEC, ACTION_KEEP_SEC_100MS, ACTION_KEEP_SEC_MIN, ACTION_KEEP_SEC_10SEC, ACTION_KEEP_MIN, ACTION_KEEP_MIN_100MS, ACTION_KEEP_MIN_SEC, ACTION_KEEP_MIN_10SEC, ACTION_KEEP_10SEC, ACTION_KEEP_10SEC_100MS, ACTION_KEEP_10SEC_SEC, ACTION_KEEP_10SEC_MIN }
        public enum eSubKeyActionDI { NONE, DO0, DO1, DO2, DO3, DO4, DO5 }
        public enum eSubKeyActionSM_420 { DCV, DCA, DCA4_20 }
        public enum eSubKeyActionSM_BCT { CURRENT, TEMP, BLOCKOUT }
        public enum eSettingHoldingMode { DCA4_20_DECIMAL }
        public enum eSupplyAction { NONE, STEP, DELAY }
        /// <summary>
        /// SpinnerRelayType uses these names as keys, so the spinner matches a pKey of "NO" or "NC"
        /// rather than 0 or 1.
        /// </summary>
        public enum eRelayType { NO, NC }
        public enum eSortMethod { None, NameAsc, NameDesc, AddrAsc, AddrDesc, LatestAsc, LatestDesc }
        /// <summary>
        /// SpinnerArithmeticOperationType lists every member, so adding a member adds a spinner
        /// entry with no other change.
        /// </summary>
        public enum eArithmeticOperation { None }
        public enum eEventGroupIDSection { ACTION }
        public enum eUnitStateDescDefault { RELAY, MOTOR, WATER_LEVEL, BLACKOUT, RM30L_CON }
        /// <summary>
        /// Values are explicit and not in declaration order. v485Start shares 70 with no other name
        /// here, but v485Reset shares 85 with Unit_SWITCH_RELAY_BUTTON. A value of 85 therefore
        /// compares equal to both names, and ToString cannot tell which was meant.
        /// </summary>
        public enum eScheduleConditionType { None = 0, Unit485 = 1, Tempertrue = 2, Humidity = 3, Virtual485 = 4, Sensor = 5, Relay = 6, WaterLevel = 7, Unit_INVERTER = 71, Unit_SWITCH_LIGHT = 72, Unit_SWITCH_LIGHT_CONT = 73, Unit_SWITCH_RELAY = 74, Unit_SWITCH_RELAY_CONT = 75, Unit_SWITCH_RELAY_MOMENTARY = 76, Unit_WINDOW = 77, Unit_WINDOW_ITKS = 78, Unit_WINDOW_GIMCHUN = 79, Unit_STOVE_ON_OFF = 80, Unit_FLUID_CONTROL = 81, Unit_DC_REVERSE = 82, Unit_FAN_CONTROL = 83, Unit_INVERT_MOTOR_CONTROL = 84, Unit_SWITCH_RELAY_BUTTON = 85, Unit_SWITCH_BUTTON_485 = 86, Unit_WINDOW_SIDE_485 = 87, v485Start = 70, v485Reset = 85 }
        #endregion

        #region "함수"
        /// <summary>
        /// IO 유닛 번호 → 이벤트 유닛 번호 (조건 목록의 unitNum 과 같은 번호)
        /// </summary>
        public static int getIO2EventUnitNum(eScheduleConditionType pType, int pUnitNum)
        {
            // Returns pUnitNum unchanged for every pType; e.g. (Relay, 3) gives 3, so IO and event
            // numbering coincide.
            return pUnitNum;
        }
        #endregion

        /// <summary>
        /// 처리 결과 (성공 여부, 메시지, 서버가 돌려준 값)
        /// </summary>
        public class Result
        {
            /// <summary>
            /// Defaults to false, so a Result counts as a failure until result is set.
            /// </summary>
            public bool result;
            public string message = "";
            /// <summary>
            /// Each instance gets its own empty dictionary, so values from one call never appear in
            /// another.
            /// </summary>
            public Dictionary<string, object> dic = new Dictionary<string, object>();
        }
    }
}
