/*
 * Rebuilds mListNodeUnitCondition, the list of units a schedule condition can be based on, from
 * the units already loaded into mListNodeGroupUnit. A fixed "no condition" entry comes first; then
 * each unit passes through one large switch on its unit type. The switch sets a display name with
 * a bracketed measurement suffix, a condition type and, for switch-like units, a list of
 * selectable states. Some units add extra entries, such as a humidity entry beside a temperature
 * one, or fifteen virtual slots. Units of unlisted types are left out, and the finished list is
 * sorted by action number and register address.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using PelteLin.Adapters;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.Simple;
using Newtonsoft.Json;
using System;
using System.Linq;
using Xamarin.Essentials;

namespace PelteLin.SubActivity.Mode
{
    public partial class AutoAdd : Activity, IOnLongClickListener, IOnClickListener
    {
        /// <summary>
        /// Replaces the whole content of mListNodeUnitCondition and returns nothing, so
        /// mListNodeGroupUnit must already be filled before this is called. Results are cumulative
        /// per unit: an entry is first built with the unit's own name and condition type None. A
        /// case may then rename it, change its type or give it states, and the entry is kept unless
        /// the case sets it to null. Besides the state lists it builds, it also assigns to some
        /// fields of the source units and of the entries' nodeUnit.
        /// </summary>
        private void getUnitConditionList()
        {
            // Any exception thrown while the list is built is logged and then dropped. The list
            // then keeps the entries added so far, and the sort at the end is skipped, so they
            // stay in insertion order.
            try
            {
                // Clearing first means each call starts from nothing, so calling it again does not
                // duplicate entries.
                mListNodeUnitCondition.Clear();
                // Placeholder choice labelled "조건 없음" ("no condition"). It uses this screen's
                // mMacAddress, zero for every id and address field, and an empty NodeCode and
                // NodeUnit. Its condition and action types are None.
                NodeAutoModeUnit conditionNone = new NodeAutoModeUnit(mMacAddress, "조건 없음", "NONE", Const.eScheduleConditionType.None, Const.eScheduleActionType.None, 0, 0, 0, 0, new NodeCode(), 0, 0, new NodeUnit());
                mListNodeUnitCondition.Add(conditionNone);

                // Each group unit yields no entry (default case), one entry, or several entries
                // (temperature/humidity, supply, virtual units).
                foreach (NodeUnit nu in mListNodeGroupUnit)
                {
                    // Starts every entry from the unit's own name, type, ids, function, register
                    // start and length, purpose code, toggle time and correction value. The unit
                    // itself is passed as the last argument. The condition type stays None unless
                    // a case below changes it.
                    NodeAutoModeUnit ni = new NodeAutoModeUnit(nu.mac_address, nu.unit_name, nu.unit_type, Const.eScheduleConditionType.None, Const.eScheduleActionType.None, nu.iUnit_id, nu.function, nu.req_start_address, nu.req_length, nu.nodePurpose, nu.io_toggle_time, nu.unit_correction_value, nu);
                    // Cases that read req_start_address treat one physical device as several
                    // registers, each shown as its own entry. An address not listed in a case
                    // keeps the unit's plain name.
                    switch (nu.eUnitType)
                    {
                        case Const.eUnitType.SENSOR:
                            // Only the sensor case adds the "(센서)" suffix. Plain relays keep their
                            // configured name.
                            ni.unitName = $"{ni.unitName}(센서)";
                            ni.eConditionType = Const.eScheduleConditionType.Sensor;
                            // States are passed off first, then on, and the same order is used in
                            // every two-state list below.
                            ni.StateList(new string[] { nu.stateOffDesc, nu.stateOnDesc });
                            break;
                        case Const.eUnitType.RELAY:
                            // A relay keeps its plain name but becomes a Relay condition with the
                            // same two states as a sensor.
                            ni.eConditionType = Const.eScheduleConditionType.Relay;
                            ni.StateList(new string[] { nu.stateOffDesc, nu.stateOnDesc });
                            break;

                        case Const.eUnitType.ENVIRONMENT_SENSOR:
                            // The kind of environment sensor comes from the unit's purpose code
                            // value, not from its unit type. So two units of the same type can end
                            // up with different entries.
                            Const.eEnvironmentSensor eEnvSensor = ExternalMethod.ParseEnum<Const.eEnvironmentSensor>(ni.nodePurpose.codeValue);
                            switch (eEnvSensor)
                            {
                                // NOT_USED changes nothing, so the entry is still added with its
                                // plain name and condition type None.
                                case Const.eEnvironmentSensor.NOT_USED:
                                    break;

                                case Const.eEnvironmentSensor.TEMPERATURE:
                                    // Plain temperature keeps the unit's name without a suffix.
                                    ni.eConditionType = Const.eScheduleConditionType.Tempertrue;
                                    break;

                                // One temperature/humidity unit becomes two entries. The original
                                // entry is relabelled as temperature, and a second entry of type
                                // Humidity is built from the same unit.
                                case Const.eEnvironmentSensor.TEMPERATURE_HUMIDITY:
                                    ni.eConditionType = Const.eScheduleConditionType.Tempertrue;
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    // This assigns to the source NodeUnit inside
                                    // mListNodeGroupUnit itself, not a copy. So the change
                                    // outlives this call, while ni was already built with the
                                    // earlier function value.
                                    nu.function = 2;
                                    // The humidity entry is built with function 2 and
                                    // ExternalMethod.ToInt(nu.unit_id) as its id, instead of
                                    // nu.iUnit_id which ni uses. Its name gets the "(습도)" suffix.
                                    NodeAutoModeUnit humi = new NodeAutoModeUnit(nu.mac_address, $"{nu.unit_name}(습도)", nu.unit_type, Const.eScheduleConditionType.Humidity, Const.eScheduleActionType.None, ExternalMethod.ToInt(nu.unit_id), 2, nu.req_start_address, nu.req_length, nu.nodePurpose, nu.io_toggle_time, nu.unit_correction_value, nu);
                                    // Added before ni, which is only added after the switch. So
                                    // until the final sort the humidity entry comes ahead of its
                                    // temperature entry.
                                    mListNodeUnitCondition.Add(humi);
                                    break;

                                case Const.eEnvironmentSensor.ILLUMINATION:
                                    ni.unitName = $"{nu.unit_name}(조도)";
                                    // Illumination reuses condition type Tempertrue, the same type
                                    // as temperature, and differs only by the "(조도)" suffix.
                                    ni.eConditionType = Const.eScheduleConditionType.Tempertrue;
                                    break;

                                case Const.eEnvironmentSensor.WATERLEVEL:
                                    ni.unitName = $"{nu.unit_name}(수위센서)";
                                    // A water-level unit becomes a WaterLevel condition with the
                                    // usual off/on state pair.
                                    ni.eConditionType = Const.eScheduleConditionType.WaterLevel;
                                    ni.StateList(new string[] { nu.stateOffDesc, nu.stateOnDesc });
                                    break;

                                // A supply unit is split the same way as temperature/humidity. The
                                // first entry is "(유량)" of type Tempertrue, and a second entry
                                // "(유량누적)" of type Humidity is built with function 2.
                                case Const.eEnvironmentSensor.SUPPLY:
                                    ni.eConditionType = Const.eScheduleConditionType.Tempertrue;
                                    ni.unitName = $"{nu.unit_name}(유량)";
                                    // Sets function on the entry's nodeUnit and sets actionValue
                                    // to 1 on the first entry only. The second entry is built with
                                    // its own function argument of 2.
                                    ni.nodeUnit.function = 1;
                                    ni.actionValue = 1;
                                    NodeAutoModeUnit flowTotal = new NodeAutoModeUnit(nu.mac_address, $"{nu.unit_name}(유량누적)", nu.unit_type, Const.eScheduleConditionType.Humidity, Const.eScheduleActionType.None, ExternalMethod.ToInt(nu.unit_id), 2, nu.req_start_address, nu.req_length, nu.nodePurpose, nu.io_toggle_time, nu.unit_correction_value, nu);
                                    // Like the humidity entry, this second entry is added ahead of
                                    // ni until the sort.
                                    mListNodeUnitCondition.Add(flowTotal);
                                    break;
                            }
                            break;

                        // These three unit types all share one CO2 label and the Unit485 condition
                        // type, through case fall-through.
                        case Const.eUnitType.KD5870B:
                        case Const.eUnitType.RS_CO2_N01_2:
                        case Const.eUnitType.SM7870B:
                            ni.unitName = $"{nu.unit_name}(CO2)";
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            break;

                        // The fixed-purpose RS-485 types from here down to ICTS_TEMP each read one
                        // value, so they get a single fixed suffix and no state list.
                        case Const.eUnitType.JF_PRESSURE:
                            ni.unitName = $"{nu.unit_name}(압력)";
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            break;

                        case Const.eUnitType.PYR20:
                            ni.unitName = $"{nu.unit_name}(일사량)";
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            break;
                        case Const.eUnitType.ZTS_300AL_RA_N01:
                            ni.unitName = $"{nu.unit_name}(일사량)";
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            break;

                        case Const.eUnitType.ALS20:
                            ni.unitName = $"{nu.unit_name}(조도)";
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            break;

                        case Const.eUnitType.ICTS_TEMP:
                            ni.unitName = $"{nu.unit_name}(온도)";
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            break;

                        case Const.eUnitType.ENV_TEMP_HUMI:
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            // The register start address picks the measurement. For example,
                            // address 2 gives "(습도)", while address 0 or 5 keeps the plain name
                            // but is still typed Unit485.
                            switch (nu.req_start_address)
                            {
                                case 1:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    break;

                                case 2:
                                    ni.unitName = $"{nu.unit_name}(습도)";
                                    break;
                            }
                            break;

                        case Const.eUnitType.EC10_SOIL_C:
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            // The address-to-label mapping differs per device. Here address 0 is
                            // temperature and 1 is moisture, while ECTHNKPH_N01_TR_2 below swaps
                            // them.
                            switch (nu.req_start_address)
                            {
                                case 0:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    break;

                                case 1:
                                    ni.unitName = $"{nu.unit_name}(수분)";
                                    break;

                                case 2:
                                    ni.unitName = $"{nu.unit_name}(EC)";
                                    break;

                                case 3:
                                    ni.unitName = $"{nu.unit_name}(염도)";
                                    break;

                                case 4:
                                    ni.unitName = $"{nu.unit_name}(TDS)";
                                    break;
                            }
                            break;

                        case Const.eUnitType.ECTHNKPH_N01_TR_2:
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            switch (nu.req_start_address)
                            {
                                case 0:
                                    ni.unitName = $"{nu.unit_name}(수분)";
                                    break;

                                case 1:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    break;

                                case 2:
                                    ni.unitName = $"{nu.unit_name}(EC)";
                                    break;

                                case 3:
                                    ni.unitName = $"{nu.unit_name}(pH)";
                                    break;
                            }
                            break;

                        case Const.eUnitType.pE_200A:
                            // Unit485 is set before the inner switch, so unlisted addresses still
                            // become Unit485 entries.
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            switch (nu.req_start_address)
                            {
                                case 0:
                                    ni.unitName = $"{nu.unit_name}(pH)";
                                    break;

                                case 1:
                                    ni.unitName = $"{nu.unit_name}(EC)";
                                    break;
                            }
                            break;

                        case Const.eUnitType.PE_300:
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            switch (nu.req_start_address)
                            {
                                case 1:
                                    ni.unitName = $"{nu.unit_name}(EC)";
                                    break;

                                case 2:
                                    ni.unitName = $"{nu.unit_name}(pH)";
                                    break;

                                case 3:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    break;
                            }
                            break;

                        case Const.eUnitType.AUTONICS_THD:
                        case Const.eUnitType.CNT_TM100:
                            // Unlike the cases above, Unit485 is set inside each address case
                            // here. An unlisted address therefore leaves an entry with the plain
                            // name and condition type None, and it is still added.
                            switch (nu.req_start_address)
                            {
                                case 0:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;

                                case 1:
                                    ni.unitName = $"{nu.unit_name}(습도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                            break;

                        case Const.eUnitType.SM_HUMI:
                            switch (nu.req_start_address)
                            {
                                // SM_HUMI uses addresses 16 and 17 rather than 0 and 1.
                                case 16:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;

                                case 17:
                                    ni.unitName = $"{nu.unit_name}(습도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                            break;

                        case Const.eUnitType.ZL_7850R:
                            switch (nu.req_start_address)
                            {
                                case 0:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;

                                case 1:
                                    ni.unitName = $"{nu.unit_name}(습도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                            break;

                        case Const.eUnitType.FTM01:
                            switch (nu.req_start_address)
                            {
                                case 0:
                                    // For FTM01 the order is reversed from ZL_7850R: address 0 is
                                    // humidity and 1 is temperature.
                                    ni.unitName = $"{nu.unit_name}(습도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;

                                case 1:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                            break;
                        case Const.eUnitType.CNT_TMC100:
                            // Addresses 0 to 3 all get the same temperature label, and 4 to 7 the
                            // same humidity label. So several registers of one device produce
                            // entries with identical names.
                            switch (nu.req_start_address)
                            {
                                case 0:
                                case 1:
                                case 2:
                                case 3:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;

                                case 4:
                                case 5:
                                case 6:
                                case 7:
                                    ni.unitName = $"{nu.unit_name}(습도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                            break;
                        case Const.eUnitType.SM_BCT:
                            switch (nu.req_start_address)
                            {
                                // Only the address-1 register of SM_BCT gets the two-state list.
                                // The temperature and current registers are value conditions.
                                case 1:
                                    ni.unitName = $"{nu.unit_name}(정전)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    ni.StateList(new string[] { nu.stateOffDesc, nu.stateOnDesc });
                                    break;

                                case 2:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;

                                case 3:
                                    ni.unitName = $"{nu.unit_name}(전류)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                            break;
                        case Const.eUnitType.SM_420:
                            switch (nu.req_start_address)
                            {
                                // Address 1 keeps the plain unit name. It copies the unit's
                                // correction value into unit_collection_value and sets both state
                                // descriptions on the entry as well as the state list.
                                case 1:
                                    ni.unitName = $"{nu.unit_name}";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    ni.unit_collection_value = nu.unit_correction_value;
                                    ni.StateList(new string[] { nu.stateOffDesc, nu.stateOnDesc });
                                    ni.stateOnDesc = nu.stateOnDesc;
                                    ni.stateOffDesc = nu.stateOffDesc;
                                    break;

                                case 2:
                                    ni.unitName = $"{nu.unit_name}(DC전류)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;

                                case 3:
                                    ni.unitName = $"{nu.unit_name}(DC전압)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                            break;

                        case Const.eUnitType.CONOTEC_TEMP:
                        case Const.eUnitType.FOX_2001FR:
                            ni.unitName = $"{nu.unit_name}(온도)";
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            break;
                        case Const.eUnitType.CONOTEC_TEMP_HUMI:
                        case Const.eUnitType.FOX_300AR1:
                        case Const.eUnitType.FOX_8300R1:
                        {                                
                            switch (nu.req_start_address)
                            {
                                // Addresses 72 and 84 are humidity and temperature. FS_600R below
                                // uses the same two addresses and adds 76 and 90.
                                case 72:
                                    ni.unitName = $"{nu.unit_name}(습도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                                case 84:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                        }
                            break;
                        case Const.eUnitType.DSFOX_XR10:
                        {
                            switch (nu.req_start_address)
                            {                                
                                // Only address 100 is recognised. Any other address gives a
                                // plain-named entry of type None.
                                case 100:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                        }
                            break;
                        #region FS_600R
                        case Const.eUnitType.FS_600R:
                            switch (nu.req_start_address)
                            {
                                case 72:
                                    ni.unitName = $"{nu.unit_name}(습도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                                case 84:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                                case 76:
                                    ni.unitName = $"{nu.unit_name}(조도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                                case 90:
                                    ni.unitName = $"{nu.unit_name}(CO2)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                            break;
                        #endregion
                        case Const.eUnitType.GTX32C:
                        case Const.eUnitType.GTX50:
                            switch (nu.req_start_address)
                            {
                                // GTX32C and GTX50 share one mapping: 7 is CO2, 8 temperature and
                                // 9 humidity.
                                case 7:
                                    ni.unitName = $"{nu.unit_name}(CO2)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;

                                case 8:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;

                                case 9:
                                    ni.unitName = $"{nu.unit_name}(습도)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                            break;
                        // P5507 always gives an illumination entry, whatever its address.
                        case Const.eUnitType.P5507:
                            ni.unitName = $"{nu.unit_name}(조도)";
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            break;
                        #region IS_TM_485_NH_200
                        // Only addresses 2 and 3 are labelled. Others keep type None and the plain
                        // name.
                        case Const.eUnitType.IS_TM_485_NH_200:
                            switch (nu.req_start_address)
                            {
                                case 2:
                                    ni.unitName = $"{nu.unit_name}(암모니아)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                                case 3:
                                    ni.unitName = $"{nu.unit_name}(황화수소)";
                                    ni.eConditionType = Const.eScheduleConditionType.Unit485;
                                    break;
                            }
                            break;
                        #endregion
                        #region ENVIRONMENTAL_MON
                        case Const.eUnitType.ENVIRONMENTAL_MON:
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            // Addresses 0 to 4 are labelled. Unit485 is already set, so other
                            // addresses stay selectable under the plain name.
                            switch (nu.req_start_address)
                            {
                                case 0:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    break;
                                case 1:
                                    ni.unitName = $"{nu.unit_name}(습도)";
                                    break;
                                case 2:
                                    ni.unitName = $"{nu.unit_name}(조도)";
                                    break;
                                case 3:
                                    ni.unitName = $"{nu.unit_name}(초미세먼지)";
                                    break;
                                case 4:
                                    ni.unitName = $"{nu.unit_name}(미세먼지)";
                                    break;
                            }
                            break;
                        #endregion
                        #region CWT_SAQ
                        case Const.eUnitType.CWT_SAQ:
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            // Addresses 6, 7, 9, 10 and 11 have empty cases, so, like unlisted
                            // ones, they keep the plain name. They still count as Unit485 entries.
                            switch (nu.req_start_address)
                            {
                                case 0:
                                    ni.unitName = $"{nu.unit_name}(초미세먼지)";
                                    break;
                                case 1:
                                    ni.unitName = $"{nu.unit_name}(미세먼지)";
                                    break;
                                case 2:
                                    ni.unitName = $"{nu.unit_name}(습도)";
                                    break;
                                case 3:
                                    ni.unitName = $"{nu.unit_name}(온도)";
                                    break;
                                case 4:
                                    ni.unitName = $"{nu.unit_name}(압력)";
                                    break;
                                case 5:
                                    ni.unitName = $"{nu.unit_name}(조도)";
                                    break;
                                case 6:
                                    break;
                                case 7:
                                    break;
                                case 8:
                                    ni.unitName = $"{nu.unit_name}(CO2)";
                                    break;
                                case 9:
                                    break;
                                case 10:
                                    break;
                                case 11:
                                    break;
                                case 12:
                                    ni.unitName = $"{nu.unit_name}(황화수소)";
                                    break;
                                case 18:
                                    ni.unitName = $"{nu.unit_name}(암모니아)";
                                    break;
                            }
                            break;
                        #endregion
                        case Const.eUnitType.MOTOR_CONTROL:
                        case Const.eUnitType.MOTOR_MTC485_DC:
                        case Const.eUnitType.MOTOR_MTC485_AC:
                        case Const.eUnitType.MT_5AC:
                        case Const.eUnitType.MT_5DC:
                        case Const.eUnitType.MT_FDC:
                        case Const.eUnitType.MT_8DC:
                            // All motor variants share one five-state list and the "(모터)" suffix.
                            ni.unitName = $"{nu.unit_name}(모터)";
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            // Each StateListAdd call passes a key (the enum name), a numeric value
                            // as a string, a display label and a flag. STOP is the only state
                            // passed true.
                            ni.StateListAdd(Const.eUnitActionState.STOP.ToString(), 0.ToString(), "정지", true);
                            ni.StateListAdd(Const.eUnitActionState.UP.ToString(), 1.ToString(), $"원격 {nu.stateOnDesc}", false);
                            ni.StateListAdd(Const.eUnitActionState.DOWN.ToString(), 2.ToString(), $"원격 {nu.stateOffDesc}", false);
                            // The controller-side up and down states use values 257 and 514, and
                            // their labels use the "제어기" prefix. The remote states use 1 and 2
                            // with the "원격" prefix.
                            ni.StateListAdd(Const.eUnitActionState.ManualUp.ToString(), 257.ToString(), $"제어기 {nu.stateOnDesc}", false);
                            ni.StateListAdd(Const.eUnitActionState.ManualDown.ToString(), 514.ToString(), $"제어기 {nu.stateOffDesc}", false);
                            break;

                        case Const.eUnitType.RELAY_CONTROL:
                        case Const.eUnitType.MC_220:
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            // Units at version 1.03 or later get four states: remote off/on with
                            // values 0 and 1, and controller off/on with values 256 and 257.
                            // Earlier versions fall back to the plain two-state list.
                            if (nu.unitVersion_f >= 1.03)
                            {
                                ni.StateListAdd(Const.eUnitActionState.STOP.ToString(), 0.ToString(), $"원격 {nu.stateOffDesc}", false);
                                ni.StateListAdd(Const.eUnitActionState.UP.ToString(), 1.ToString(), $"원격 {nu.stateOnDesc}", false);
                                ni.StateListAdd(Const.eUnitActionState.LocalOff.ToString(), 256.ToString(), $"제어기 {nu.stateOffDesc}", false);
                                ni.StateListAdd(Const.eUnitActionState.ManualUp.ToString(), 257.ToString(), $"제어기 {nu.stateOnDesc}", false);
                            }
                            else
                            {
                                ni.StateList(new string[] { nu.stateOffDesc, nu.stateOnDesc });
                            }
                            break;
                        case Const.eUnitType.RM_30L:
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            // Same four-state layout as the relay controllers, but the version
                            // threshold for RM_30L is 1.05.
                            if (nu.unitVersion_f >= 1.05)
                            {
                                ni.StateListAdd(Const.eUnitActionState.STOP.ToString(), 0.ToString(), $"원격 {nu.stateOffDesc}", false);
                                ni.StateListAdd(Const.eUnitActionState.UP.ToString(), 1.ToString(), $"원격 {nu.stateOnDesc}", false);
                                ni.StateListAdd(Const.eUnitActionState.LocalOff.ToString(), 256.ToString(), $"제어기 {nu.stateOffDesc}", false);
                                ni.StateListAdd(Const.eUnitActionState.ManualUp.ToString(), 257.ToString(), $"제어기 {nu.stateOnDesc}", false);
                            }
                            else
                            {
                                ni.StateList(new string[] { nu.stateOffDesc, nu.stateOnDesc });
                            }
                            break;
                        case Const.eUnitType.RM_5C2:
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            // The register address decides the state set. Address 1 is a
                            // two-output register with four combined states; 256 and 512 are
                            // single outputs; any other address gets no state list.
                            switch(nu.req_start_address)
                            {
                                case 1:
                                    ni.StateListAdd(Const.eUnitActionState.STOP.ToString(), 0.ToString(), $"{nu.stateOffDesc}", false);
                                    // ONON (value 3) is listed second, before UP (1) and DOWN (2),
                                    // so the list is not in value order. The UP and DOWN labels
                                    // join the on and off descriptions in opposite orders.
                                    ni.StateListAdd(Const.eUnitActionState.ONON.ToString(), 3.ToString(), $"{nu.stateOnDesc}", false);
                                    ni.StateListAdd(Const.eUnitActionState.UP.ToString(), 1.ToString(), $"{nu.stateOnDesc} {nu.stateOffDesc}", false);
                                    ni.StateListAdd(Const.eUnitActionState.DOWN.ToString(), 2.ToString(), $"{nu.stateOffDesc} {nu.stateOnDesc}", false);
                                    break;
                                case 256:
                                case 512:
                                    // For the single-output registers the four-state layout needs
                                    // version 1.04 or later.
                                    if (nu.unitVersion_f >= 1.04)
                                    {
                                        ni.StateListAdd(Const.eUnitActionState.STOP.ToString(), 0.ToString(), $"원격 {nu.stateOffDesc}", false);
                                        ni.StateListAdd(Const.eUnitActionState.UP.ToString(), 1.ToString(), $"원격 {nu.stateOnDesc}", false);
                                        ni.StateListAdd(Const.eUnitActionState.LocalOff.ToString(), 256.ToString(), $"제어기 {nu.stateOffDesc}", false);
                                        ni.StateListAdd(Const.eUnitActionState.ManualUp.ToString(), 257.ToString(), $"제어기 {nu.stateOnDesc}", false);
                                    }
                                    else
                                    {
                                        ni.StateList(new string[] { nu.stateOffDesc, nu.stateOnDesc });
                                    }
                                    break;
                            }
                            break;
                        case Const.eUnitType.WANGJO_RELAY8:
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            // WANGJO_RELAY8 always uses the plain off/on pair, with no version
                            // check.
                            ni.StateList(new string[] { nu.stateOffDesc, nu.stateOnDesc });
                            break;
                        #region LSLV_G100
                        case Const.eUnitType.LSLV_G100:
                            {
                                ni.eConditionType = Const.eScheduleConditionType.Unit485;                                
                                // States for this unit come from its configured RS-485 control
                                // commands instead of fixed values. Each kept command supplies its
                                // own value through codeValue3.
                                foreach (var command in nu.ctrl485ControlCommand)
                                {
                                    // Commands are matched by comparing subKey with the enum name
                                    // strings. Only UP (on label) and STOP (off label) become
                                    // states, and commands with any other subKey are skipped.
                                    if(command.subKey == Const.eUnitActionState.UP.ToString())
                                    {
                                        ni.StateListAdd(command.subKey, command.codeValue3, nu.stateOnDesc, false);                                        
                                    }
                                    else if (command.subKey == Const.eUnitActionState.STOP.ToString())
                                    {
                                        ni.StateListAdd(command.subKey, command.codeValue3, nu.stateOffDesc, false);
                                    }
                                }
                            }
                            break;
                        #endregion
                        case Const.eUnitType.WIND_DIRECTION:
                        case Const.eUnitType.TX_R4_16:
                        case Const.eUnitType.PR_3000_FXJT_N01:
                            // Wind direction and wind speed sensors from several makers are merged
                            // into two labels.
                            ni.unitName = $"{nu.unit_name}(풍향)";
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            break;

                        case Const.eUnitType.WIND_SPEED:
                        case Const.eUnitType.FX_R4:
                        case Const.eUnitType.PR_3000_FSJT_N01:
                            ni.unitName = $"{nu.unit_name}(풍속)";
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            break;

                        case Const.eUnitType.V_485:
                        case Const.eUnitType.V_485_SAVE:
                        case Const.eUnitType.V_485_2:
                        case Const.eUnitType.V_485_SAVE_2:
                            // Enum.Parse throws when the purpose code is not a name or number of
                            // eUnitV485Action. The catch below then stops the whole build, and the
                            // list is left unsorted.
                            Const.eUnitV485Action eAction = (Const.eUnitV485Action)Enum.Parse(typeof(Const.eUnitV485Action), ni.nodePurpose.codeValue);
                            ni.unitName = $"{nu.unit_name}(가상)";
                            ni.eConditionType = Const.eScheduleConditionType.Virtual485;
                            // A BUTTON-type virtual unit gets the usual off/on states. Other
                            // virtual units get none on ni itself.
                            if (eAction == Const.eUnitV485Action.BUTTON)
                            {
                                ni.StateList(new string[] { nu.stateOffDesc, nu.stateOnDesc });
                            }
                            else if (BeanFactory.User.Developer || (mNodeEventSetting != null && (int)mNodeEventSetting.eConditionType >= 70))
                            {
                                // The fifteen extra slots are added only when
                                // BeanFactory.User.Developer is set, or when the current
                                // mNodeEventSetting already has a condition type of 70 or more.
                                // Slot i is given condition type 70 + i, so the slots span 71 to
                                // 85.
                                for (int i = 1; i <= 15; i++)
                                {
                                    // Each slot is a separate entry built from the same unit
                                    // fields as ni, with its own name, type and states.
                                    NodeAutoModeUnit slot = new NodeAutoModeUnit(nu.mac_address, nu.unit_name, nu.unit_type, Const.eScheduleConditionType.None, Const.eScheduleActionType.None, nu.iUnit_id, nu.function, nu.req_start_address, nu.req_length, nu.nodePurpose, nu.io_toggle_time, nu.unit_correction_value, nu);
                                    // For example, i = 3 yields the name "<unit name>(가상)3" with
                                    // condition type value 73.
                                    slot.unitName = $"{nu.unit_name}(가상){i}";
                                    slot.eConditionType = ExternalMethod.ParseEnum<Const.eScheduleConditionType>(70 + i);
                                    // Slots list ON with value "1" first, and only ON is passed
                                    // true. OFF with value "0" is listed second.
                                    slot.StateListAdd("ON", "1", "ON", true);
                                    slot.StateListAdd("OFF", "0", "OFF", false);
                                    mListNodeUnitCondition.Add(slot);
                                }
                            }
                            // After the slots, ni is still added as a Virtual485 entry, so a
                            // virtual unit can yield sixteen entries in all.
                            break;

                        case Const.eUnitType.DI_W06:
                        case Const.eUnitType.DI_D04:
                            ni.eConditionType = Const.eScheduleConditionType.Unit485;
                            // Function 2 at address 0 is treated as the DI register. It gets a
                            // "(DI)" suffix and no states, while every other register of these
                            // units keeps its name and gets the off/on pair.
                            if (nu.function == 2 && nu.req_start_address == 0)
                            {
                                ni.unitName = $"{nu.unit_name}(DI)";
                            }
                            else
                            {
                                ni.StateList(new string[] { nu.stateOffDesc, nu.stateOnDesc });
                            }
                            break;
                        default:
                            // Setting ni to null is what leaves units of any unlisted type out of
                            // the condition list. Entries already added for them would still be
                            // kept, though no case does both.
                            ni = null;
                            break;
                    }

                    // The main entry is added last for its unit, after any extra entries the case
                    // created.
                    if (ni != null)
                    {
                        mListNodeUnitCondition.Add(ni);
                    }
                }

                // LINQ OrderBy and ThenBy are stable, so entries with equal actionNum and
                // actionRegAddr2Byte keep their insertion order. ToList puts a new list object
                // into the field, so a reference to the earlier list taken before this line still
                // sees the unsorted order.
                mListNodeUnitCondition = mListNodeUnitCondition.OrderBy(i => i.actionNum).ThenBy(i => i.actionRegAddr2Byte).ToList();
            }
            catch (Exception ex)
            {
                // Failures are only logged, so callers are not told that the list may be partial.
                FuncLog.LogWrite(ex);
            }
        }
    }
}
