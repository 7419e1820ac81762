/*
 * Reconfigures the add-unit form whenever a unit type is picked in the spinner. The selection
 * handler first hides every optional layout and restores the defaults. It then parses the picked
 * code into a unit-type enum and hands off to an Init routine that shows only that family's fields
 * and fills its spinners. The relay, contact-sensor and numeric-sensor routines each take a band
 * of gateway relay slots by relaySeq. When an existing unit (mNodeUnit) is being edited, they
 * number the band's positions and preselect the slot matching its unit_id, falling back to the
 * first slot. The 485 sensor routine builds its request list from codes keyed by the type's code
 * value and takes the address from the unit or from the saved preference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Newtonsoft.Json;

using PelteLin.Common;
using PelteLin.Models;

using static PelteLin.Models.NodeCode;
using static PelteLin.Models.NodeUnit485;
using static PelteLin.Models.NodeGateway;
using static PelteLin.Models.NodeGatewayRelay;
using static PelteLin.Common.FuncDictionary;

namespace PelteLin.SubActivity.Unit
{
	public partial class Add : Activity
	{
		private void CboUnitType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			try
			{
				// Every optional layout is hidden first so fields shown for a previously picked
				// type do not linger; each Init routine then makes visible only what its family
				// needs. Unit name and fade-in start visible, and the IR, EXT and IR_1CH branches
				// hide fade-in again.
				layUnitSeq.Visibility = ViewStates.Gone;
				layPurposeOfUse.Visibility = ViewStates.Gone;
				layAddress.Visibility = ViewStates.Gone;
				layRequestAction.Visibility = ViewStates.Gone;
				layMotorDirection.Visibility = ViewStates.Gone;
				layMotorDirectionDesc.Visibility = ViewStates.Gone;
				laySettingNorth.Visibility = ViewStates.Gone;
				layRelayType.Visibility = ViewStates.Gone;
				layRelayAction.Visibility = ViewStates.Gone;
				layUnitStateDesc.Visibility = ViewStates.Gone;
				layRelayActionMethod.Visibility = ViewStates.Gone;
                layRelayActionMethod2.Visibility = ViewStates.Gone;
                layIRProduct.Visibility = ViewStates.Gone;
                layIRMaker.Visibility = ViewStates.Gone;
                layIRRemocon.Visibility = ViewStates.Gone;
                layIRSignal.Visibility = ViewStates.Gone;
                layUseConfirm.Visibility = ViewStates.Gone;
                layIRTest.Visibility = ViewStates.Gone;
                layRelayRefMac.Visibility = ViewStates.Gone;
                layRelayRefMac2.Visibility = ViewStates.Gone;
                layUnitName.Visibility = ViewStates.Visible;

                layUnitFND.Visibility = ViewStates.Gone;
				layArithmeticOperation.Visibility = ViewStates.Gone;
				layDataMin.Visibility = ViewStates.Gone;
				layDataMax.Visibility = ViewStates.Gone;
				layUseFadeIn.Visibility = ViewStates.Visible;
                layDecimalPoint.Visibility = ViewStates.Gone;
                // Both relay action method labels go back to their default text on every
                // selection.
                txtRelayActionMethod.Text = "동작 시간";
                txtRelayActionMethod2.Text = "동작 시간2";

                // NONE is not one of the switch cases, so if parsing fails below, the switch falls
                // to default and Init485Environment runs with NONE and the raw code value.
                Const.eUnitType eUnitType = Const.eUnitType.NONE;

                // The spinner's items must be NodeCode; a failed cast is caught by the outer
                // handler and the rest of the setup is skipped.
                mNodeUnitType = (NodeCode)((Spinner)sender).SelectedItem;

                // 아직 센서가 등록되어 있지않으면 유닛 종류를 저장한 상태를 유지한다.
                if (mNodeUnit == null)
                {
                    // The code's Key is saved under the unit_type preference only while adding a
                    // new unit, so editing an existing unit leaves the saved choice unchanged.
                    Common.FuncSystem.setPreferences(this, Const.eSaveKey.unit_type.ToString(), mNodeUnitType.Key);
                }

                try
				{
					// Enum.Parse is case-sensitive, so a code value that does not exactly name an
					// enum member throws; the exception is logged and eUnitType stays NONE.
					eUnitType = (Const.eUnitType)Enum.Parse(typeof(Const.eUnitType), mNodeUnitType.codeValue);
				}
				catch (Exception ex)
				{
					Common.FuncLog.LogWrite(ex);
				}

				// Several models share one routine per family. RELAY_CONTROL and MC_220 pass
				// (true, false) to InitRelayRM485, while RM_30L passes (true, true).
				switch (eUnitType)
                {
					case Const.eUnitType.RELAY:
						{
							InitRelay();
						}
						break;
					case Const.eUnitType.IR:
						{
							layUseFadeIn.Visibility = ViewStates.Gone;
							InitIR();
						}
						break; ;
					case Const.eUnitType.SENSOR:
						{
							InitSensor();
						}
						break;
					case Const.eUnitType.EXT:
						{
							layUseFadeIn.Visibility = ViewStates.Gone;
							InitExt();
						}
						break;
					case Const.eUnitType.ENVIRONMENT_SENSOR:
						{
							InitNumericalValueSensor();
						}
						break;
					case Const.eUnitType.RELAY_CONTROL:
					case Const.eUnitType.MC_220:
						{
							InitRelayRM485(true, false);
						}
						break;
					case Const.eUnitType.RM_30L:
						{
							InitRelayRM485(true, true);
						}
						break;
					case Const.eUnitType.LSLV_G100:
						{
							InitInverter();
						}
						break;
					case Const.eUnitType.MOTOR_CONTROL:
					case Const.eUnitType.MOTOR_MTC485_DC:
					case Const.eUnitType.MOTOR_MTC485_AC:
					case Const.eUnitType.MT_5AC:
					case Const.eUnitType.MT_5DC:
					case Const.eUnitType.MT_FDC:
					case Const.eUnitType.MT_8DC:
						{
							InitMotor();
						}
						break;
					case Const.eUnitType.WIND_DIRECTION:
                    case Const.eUnitType.TX_R4_16:
                    case Const.eUnitType.PR_3000_FXJT_N01:
						{
							InitWindDirection();
						}
						break;
					case Const.eUnitType.WIND_SPEED:
                    case Const.eUnitType.FX_R4:
                    case Const.eUnitType.PR_3000_FSJT_N01:
                    {
							InitWindSpeed();
						}
						break;
					case Const.eUnitType.PC_CONTROL:
						{
							InitPCControl();
						}
						break;
					// These models are listed explicitly, but they end up in the same call as the
					// default branch, so any unlisted type is set up as a 485 environment unit
					// too.
					case Const.eUnitType.RM_5C2:
					case Const.eUnitType.WANGJO_RELAY8:
					case Const.eUnitType.CONOTEC_TEMP:
					case Const.eUnitType.CONOTEC_TEMP_HUMI:
					case Const.eUnitType.ENVIRONMENTAL_MON:
					case Const.eUnitType.FOX_2001FR:
					case Const.eUnitType.ENV_TEMP_HUMI:
					case Const.eUnitType.SM_BCT:
					case Const.eUnitType.AUTONICS_THD:
					case Const.eUnitType.IS_TM_485_NH_200:
					case Const.eUnitType.SM_420:
					case Const.eUnitType.KD5870B:
					case Const.eUnitType.CNT_TM100:
					case Const.eUnitType.CNT_TMC100:
					case Const.eUnitType.FOX_300AR1:
					case Const.eUnitType.EC10_SOIL_C:
					case Const.eUnitType.FS_600R:
					case Const.eUnitType.JF_PRESSURE:
					case Const.eUnitType.CWT_SAQ:
					case Const.eUnitType.PYR20:
					case Const.eUnitType.ALS20:
					case Const.eUnitType.P5507:
					case Const.eUnitType.ECTHNKPH_N01_TR_2:
					case Const.eUnitType.RS_CO2_N01_2:
					case Const.eUnitType.pE_200A:
					case Const.eUnitType.DSFOX_XR10:
                    case Const.eUnitType.FOX_8300R1:
                    case Const.eUnitType.ZL_7850R:
                    case Const.eUnitType.SM7870B:
                    case Const.eUnitType.ZTS_300AL_RA_N01:
                    case Const.eUnitType.PE_300:
                    case Const.eUnitType.GTX32C:
                    case Const.eUnitType.GTX50:
                    case Const.eUnitType.SM_HUMI:
                    case Const.eUnitType.FTM01:
						{
							Init485Environment(eUnitType, mNodeUnitType.codeValue);
						}
						break;
					case Const.eUnitType.IR_1CH:
						{
							layUseFadeIn.Visibility = ViewStates.Gone;
							Init485IR();
						}
						break; ;
					// FND_4DIGIT and FND_6DIGIT both call InitFND with no argument, so the digit
					// count does not change the setup here.
					case Const.eUnitType.FND_4DIGIT:
						{
							InitFND();
						}
						break;
					case Const.eUnitType.FND_6DIGIT:
						{
							InitFND();
						}
						break;
					// Both digital-input models pass their enum value and raw code value, which
					// Init485Sensor uses to look up their request commands.
					case Const.eUnitType.DI_W06:
					case Const.eUnitType.DI_D04:
						{
							Init485Sensor(eUnitType, mNodeUnitType.codeValue);
						}
						break;
					case Const.eUnitType.V_485:
					case Const.eUnitType.V_485_SAVE:
					case Const.eUnitType.V_485_LEN2:
					case Const.eUnitType.V_485_2:
					case Const.eUnitType.V_485_SAVE_2:
						{
							InitV485(eUnitType, mNodeUnitType.codeValue);
						}
						break;
					default:
						{
							Init485Environment(eUnitType, mNodeUnitType.codeValue);
						}
						break;
				}
			}
			catch (Exception ex)
			{
				Common.FuncLog.LogWrite(ex);
			}
		}

		/// <summary>
		/// Sets up a relay output: shows the slot, relay type, action, reference MAC, state
		/// description and confirm fields, then fills the spinners from the relay band. When
		/// editing, it restores the unit's saved values.
		/// </summary>
		private void InitRelay()
		{
			try
			{
				layUnitSeq.Visibility = ViewStates.Visible;
				layRelayType.Visibility = ViewStates.Visible;
				layRelayAction.Visibility = ViewStates.Visible;
				layRelayRefMac.Visibility = ViewStates.Visible;
				layUnitStateDesc.Visibility = ViewStates.Visible;
				layUseConfirm.Visibility = ViewStates.Visible;

				// Relay slots are those with relaySeq below 20; for example, 19 is included and 20
				// is not. The spinner is filled here with index 0, and each branch below refills
				// it.
				List<NodeGatewayRelay> listRelay = mListRelay.Where(n => n.relaySeq < 20).ToList();
				Common.FuncControl.Spinner<NodeGatewayRelay>.ListValue(listRelay, ref cboUnitSeq, this, 0);
				List<NodeCode> listNodeCodeRelayAction = Common.FuncDictionary.InfoCodeList(Const.eCodeType.RELAY_ACTION, false);
				// Only TOGGLE, BUTTON_ON and BUTTON_OFF are offered as relay actions.
				listNodeCodeRelayAction = listNodeCodeRelayAction.Where(n => n.codeValue == Const.eUnitRelayAction.TOGGLE.ToString() 
				|| n.codeValue == Const.eUnitRelayAction.BUTTON_ON.ToString() || n.codeValue == Const.eUnitRelayAction.BUTTON_OFF.ToString()).ToList();
				List<NodeCode> listRelayActionMethod = Common.FuncDictionary.InfoCodeList(Const.eCodeType.RELAY_ACTION_METHOD, false);

                if (mNodeUnit != null)
				{
					// Positions are numbered 0, 1, 2… in list order so a found relay's position is
					// its spinner index. For example, with relaySeq 1, 2, 5 and unit_id "5", index
					// 2 is selected.
					int iIndex = 0;
					foreach(NodeGatewayRelay nodeRelay in listRelay)
                    {
						nodeRelay.position = iIndex;
						iIndex++;
                    }

					NodeGatewayRelay nodeRelayFind = listRelay.Find(n => n.relaySeq == mNodeUnit.unit_id.ToInt());
					if (nodeRelayFind != null)
					{
						Common.FuncControl.Spinner<NodeGatewayRelay>.ListValue(listRelay, ref cboUnitSeq, this, nodeRelayFind.position);
						Common.FuncControl.SpinnerRelayType(ref cboRelayType, this, mNodeUnit.eRelayType.ToString());
						Common.FuncControl.SpinnerCode(listNodeCodeRelayAction, ref cboRelayAction, this, true, mNodeUnit.purposeKey);
						
						// The stored toggle time is shown divided by 100; for example, 500 is
						// displayed as 5.
						edtRelayActionTime.Text = (mNodeUnit.io_toggle_time / 100).ToString();

						// Selects the reference-MAC entry whose mac_address equals the unit's
						// ref_mac_address. There is no break, so the last match wins. The spinner
						// must already have an adapter; otherwise the exception is caught and
						// logged below.
						for (int ii = 0; ii < cboRelayRefMac.Adapter.Count; ii++)
						{
							NodeUnit nd = ((NodeUnit)cboRelayRefMac.Adapter.GetItem(ii));
							if (nd.mac_address == mNodeUnit.ref_mac_address)
							{
								cboRelayRefMac.SetSelection(ii);
							}
						}
					}
					else
					{
						// The edited unit's unit_id is not in the relay band, so the first slot,
						// NC and no preselected action are used.
						Common.FuncControl.Spinner<NodeGatewayRelay>.ListValue(listRelay, ref cboUnitSeq, this, 0);
						Common.FuncControl.SpinnerRelayType(ref cboRelayType, this, "NC");
						Common.FuncControl.SpinnerCode(listNodeCodeRelayAction, ref cboRelayAction, this, true);
					}
				}
				else
				{
					// A new relay defaults to the first slot and NC.
					Common.FuncControl.Spinner<NodeGatewayRelay>.ListValue(listRelay, ref cboUnitSeq, this, 0);
					Common.FuncControl.SpinnerRelayType(ref cboRelayType, this, Const.eRelayType.NC.ToString());
					Common.FuncControl.SpinnerCode(listNodeCodeRelayAction, ref cboRelayAction, this, true);

					// Preselects the first state description whose codeValue3 equals the RELAY
					// default name, and stops at that match.
					for (int ii = 0; ii < cboUnitStateDesc.Adapter.Count; ii++)
					{
						NodeCode nd = ((NodeCode)cboUnitStateDesc.Adapter.GetItem(ii));
						if (nd.codeValue3 == Const.eUnitStateDescDefault.RELAY.ToString())
						{
							cboUnitStateDesc.SetSelection(ii);
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Common.FuncLog.LogWrite(ex);
			}
		}

		/// <summary>
		/// Sets up a contact sensor: shows the slot, relay type, state description and reference
		/// MAC fields. The slot comes from the sensor band, and the unit's saved relay type is
		/// restored when editing.
		/// </summary>
		private void InitSensor()
		{
			try
			{
				int iIndex = 0;
				layUnitSeq.Visibility = ViewStates.Visible;
				layRelayType.Visibility = ViewStates.Visible;
				layUnitStateDesc.Visibility = ViewStates.Visible;
				layRelayRefMac.Visibility = ViewStates.Visible;

				// Sensor slots are relaySeq 80 through 89; for example, 89 is included and 90 is
				// not.
				List<NodeGatewayRelay> lstSensor = mListRelay.Where(n => n.relaySeq >= 80 && n.relaySeq < 90).ToList();
				
				if (mNodeUnit != null)
				{
					foreach(NodeGatewayRelay node in lstSensor)
                    {
						node.position = iIndex;
						iIndex++;
                    }

					NodeGatewayRelay nodeRelayFind = lstSensor.Find(n => n.relaySeq == mNodeUnit.unit_id.ToInt());
					if (nodeRelayFind != null)
					{
						Common.FuncControl.Spinner<NodeGatewayRelay>.ListValue(lstSensor, ref cboUnitSeq, this, nodeRelayFind.position);
						Common.FuncControl.SpinnerRelayType(ref cboRelayType, this, mNodeUnit.eRelayType.ToString());
					}
					else
					{
						Common.FuncControl.Spinner<NodeGatewayRelay>.ListValue(lstSensor, ref cboUnitSeq, this, 0);
						// An edited unit whose unit_id is outside the band falls back to the first
						// slot and NC.
						Common.FuncControl.SpinnerRelayType(ref cboRelayType, this, "NC");
					}
				}
				else
				{
					Common.FuncControl.Spinner<NodeGatewayRelay>.ListValue(lstSensor, ref cboUnitSeq, this, 0);
					// A new sensor defaults to NO, unlike the NC default that InitRelay uses.
					Common.FuncControl.SpinnerRelayType(ref cboRelayType, this, Const.eRelayType.NO.ToString());
				}
			}
			catch (Exception ex)
			{
				Common.FuncLog.LogWrite(ex);
			}
		}

		/// <summary>
		/// Sets up a 485 digital-input unit: shows the address, relay type, request action and
		/// reference MAC fields. Request commands are looked up from the code table for pUnitType.
		/// </summary>
		private void Init485Sensor(Const.eUnitType eUnitType, string pUnitType)
		{
			try
			{
				try
				{
					
					layAddress.Visibility = ViewStates.Visible;
					layRelayType.Visibility = ViewStates.Visible;
					layRequestAction.Visibility = ViewStates.Visible;
					layRelayRefMac.Visibility = ViewStates.Visible;


					// The last saved unit_address preference, converted with ToInt, becomes the
					// default address for a new unit.
					int iUnitAddress = Common.FuncSystem.getPreferencesString(this, Const.eSaveKey.unit_address.ToString()).ToInt();
					// Request commands are the CTRL_485_TYPE codes for this unit type in group
					// COMMAND_VAL with sub key REQUEST.
					List<NodeCode> listNodeRequestAction = Common.FuncDictionary.InfoCodeGroupSubKeyList(Const.eCodeType.CTRL_485_TYPE, pUnitType, Const.eCodeTypeGroup.COMMAND_VAL, Const.eCodeTypeSubKey.REQUEST);

					Common.FuncControl.SpinnerCode(listNodeRequestAction, ref cboRequestAction, this, true);
					
					if(mNodeUnit != null)
                    {
						Common.FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, mNodeUnit.unit_id.ToInt());
						// A saved command matches when codeValue equals the unit's function and
						// codeValue2 equals its req_start_address, both compared as strings. The
						// match's position field is used as the spinner index; with no match, the
						// selection SpinnerCode made stays.
						NodeCode nodeFind = listNodeRequestAction.Find(n => n.codeValue == mNodeUnit.function.ToString() && n.codeValue2 == mNodeUnit.req_start_address.ToString());
						if (nodeFind != null)
                        {
							cboRequestAction.SetSelection(nodeFind.position);
                        }
						Common.FuncControl.SpinnerRelayType(ref cboRelayType, this, mNodeUnit.eRelayType.ToString());
					}
					else
                    {
						Common.FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, iUnitAddress);
					}
				}
				catch (Exception ex)
				{
					Common.FuncLog.LogWrite(ex);
				}
			}
			catch (Exception ex)
			{
				Common.FuncLog.LogWrite(ex);
			}
		}

		/// <summary>
		/// Sets up a numeric environment sensor: shows the slot, purpose of use and reference MAC
		/// fields. Some gateway firmware types lose the 5V purpose option.
		/// </summary>
		private void InitNumericalValueSensor()
		{
			try
			{
				layUnitSeq.Visibility = ViewStates.Visible;
				layPurposeOfUse.Visibility = ViewStates.Visible;
				layRelayRefMac.Visibility = ViewStates.Visible;

				// Numeric sensor slots are relaySeq 90 through 94 inclusive, five slots at most.
				List<NodeGatewayRelay> lstGatewayRelay = mListRelay.Where(n => n.relaySeq >= 90 && n.relaySeq <= 94).ToList();
				List<NodeCode> listPurposeOfUse = Common.FuncDictionary.InfoCodeList(Const.eCodeType.ENVIRONMENT_SENSOR, false);

				if (mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.RMPW_1LAYER || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.NONE ||
					mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.MB_10A || mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.MB_12A ||
					mNodeGateway.eFirmwareVersionType == Const.eFirmwareType.SA_IR1)
                {
					// For these firmware types, the purpose entry whose codeValue3 is "5V" is
					// removed. If there is none, Find returns null, Remove returns false and the
					// list stays unchanged.
					NodeCode ndCodeFind = listPurposeOfUse.Find(n => n.codeValue3 == "5V");
					listPurposeOfUse.Remove(ndCodeFind);
                }


                if (mNodeUnit != null)
				{
					int iIndex = 0;
					foreach (NodeGatewayRelay nodeRelay in lstGatewayRelay)
					{
						nodeRelay.position = iIndex;
						iIndex++;
					}

					NodeGatewayRelay nodeRelayFind = lstGatewayRelay.Find(n => n.relaySeq == mNodeUnit.unit_id.ToInt());
					if (nodeRelayFind != null)
					{
						Common.FuncControl.Spinner<NodeGatewayRelay>.ListValue(lstGatewayRelay, ref cboUnitSeq, this, nodeRelayFind.position);
						// The purpose spinner is preselected by the unit's purposeKey, together
						// with its slot.
						Common.FuncControl.SpinnerCode(listPurposeOfUse, ref cboPurposeOfUse, this, true, mNodeUnit.purposeKey);
					}
					else
					{
						Common.FuncControl.Spinner<NodeGatewayRelay>.ListValue(lstGatewayRelay, ref cboUnitSeq, this, 0);
						Common.FuncControl.SpinnerCode(listPurposeOfUse, ref cboPurposeOfUse, this, true);
					}
				}
				else
				{
					Common.FuncControl.Spinner<NodeGatewayRelay>.ListValue(lstGatewayRelay, ref cboUnitSeq, this, 0);
					Common.FuncControl.SpinnerCode(listPurposeOfUse, ref cboPurposeOfUse, this, true);
				}

			}
			catch (Exception ex)
			{
				Common.FuncLog.LogWrite(ex);
			}
		}
	}
}
