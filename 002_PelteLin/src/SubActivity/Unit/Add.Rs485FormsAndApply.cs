/*
 * Part of the Add activity: each Init method prepares the form for one family of RS-485 devices (a
 * remote FND display, motor controller, wind direction or speed meter, 485 command device, V485
 * unit). Each one shows the layout sections that family needs and fills the spinners. When
 * mNodeUnit is set, the spinners are preselected from that stored unit; otherwise they get
 * defaults, some taken from the saved unit_address preference. BtnApply_Click reads mNodeUnitType
 * and mMode, sends the form to the matching Add, Update or Delete helper, and closes the activity
 * on success. For every successful mode except UPDATE, it first sends a gateway RECONNECT command
 * and waits four seconds.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using static PelteLin.Common.Const;

namespace PelteLin.SubActivity.Unit
{
	/// <summary>
	/// Add 
	/// </summary>
	public partial class Add : Activity
	{
		/// <summary>
		/// 원격수신장치 FND 설정
		/// </summary>
		async void InitFND()
		{
			// This is async void, so any failure, including one from the awaited REST call, is
			// only logged by the catch below, and the form may be left partly filled.
			try
			{
				// Only the address, FND source and arithmetic sections are shown. The other
				// sections keep whatever visibility they already had.
				layAddress.Visibility = ViewStates.Visible;
				layUnitFND.Visibility = ViewStates.Visible;
				layArithmeticOperation.Visibility = ViewStates.Visible;

				//임시 주소 가져오기
				int unitAddress = PelteLin.Common.ExternalMethod.ToInt(
				PelteLin.Common.FuncSystem.getPreferencesString(this,
				PelteLin.Common.Const.eSaveKey.unit_address.ToString()));

				//FND에 표시될 장치 리스트를 가져온다.
				//FX-R4 #2 GetViewListUnit485ActionAsync()을 사용하면 제어장치가 조회되지 않음.
				List<NodeUnit> listUnit = await Task.Run(() => PelteLin.REST.DMLGroup.GetViewListUnit2Async("", mNodeGateway.mac_address, "", "", false));
				// Only the listed reading-type units and the four V_485 variants can be chosen as
				// the value an FND shows. Every other unit returned for this gateway is dropped
				// here.
				var filteredListUnit = listUnit.Where(n =>
				n.eUnitType == PelteLin.Common.Const.eUnitType.ENVIRONMENT_SENSOR
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.WIND_SPEED
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.FX_R4
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.PR_3000_FSJT_N01
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.ICTS_TEMP
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.ENVIRONMENTAL_MON
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.CWT_SAQ
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.ENV_TEMP_HUMI
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.SM_BCT
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.AUTONICS_THD
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.SM_HUMI
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.ZL_7850R

				|| n.eUnitType == PelteLin.Common.Const.eUnitType.FTM01
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.IS_TM_485_NH_200
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.SM_420
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.KD5870B
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.RS_CO2_N01_2
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.SM7870B
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.XKC_Y25_RS485
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.CNT_TM100
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.CNT_TMC100
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.CONOTEC_TEMP
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.CONOTEC_TEMP_HUMI
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.FOX_2001FR
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.FOX_300AR1
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.FOX_8300R1
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.DSFOX_XR10
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.EC10_SOIL_C
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.ECTHNKPH_N01_TR_2
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.pE_200A
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.PE_300
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.FS_600R
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.GTX32C
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.GTX50
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.P5507
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.JF_PRESSURE
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.PYR20
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.ZTS_300AL_RA_N01
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.ALS20
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.DI_D04
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.DI_W06

				|| n.eUnitType == PelteLin.Common.Const.eUnitType.V_485
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.V_485_2
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.V_485_SAVE
				|| n.eUnitType == PelteLin.Common.Const.eUnitType.V_485_SAVE_2
				)
				.ToList();

				// The names of the fetched NodeUnit objects are changed in place, so the spinner
				// below shows the changed names.
				foreach (var node in filteredListUnit)
				{
					switch (node.eUnitType)
					{
						// An environment sensor appears once per function, so its name gets a
						// suffix: function 1 becomes "(온도)" (temperature), function 2 becomes
						// "(습도)" (humidity), and any other function keeps its plain name.
						case PelteLin.Common.Const.eUnitType.ENVIRONMENT_SENSOR:
							if (node.function == 1)
							{
								node.unit_name = node.unit_name + "(온도)";
							}
							else if (node.function == 2)
							{
								node.unit_name = node.unit_name + "(습도)";
							}
							break;

					}
				}

				//제어장치 FND 리스트 셋팅
				PelteLin.Common.FuncControl.Spinner<NodeUnit>.ListValue(
					filteredListUnit, ref cboUnitFND,
					this,
					PelteLin.Common.Const.eAlignH.Left);

				//수정, 복사인 경우 데이타 셋팅
				//신규인 경우에는 셋팅 하지 않고 리턴
				if (mNodeUnit != null)
				{
					//Address #1 설정
					PelteLin.Common.FuncControl.Spinner485Addr(mListUnit485,
						ref cboAddress,
						this,
						PelteLin.Common.ExternalMethod.ToInt(mNodeUnit.unit_id),
						1, 255, false);

					//제어장치 FND 설정하기
					for (int i = 0; i < cboUnitFND.Adapter.Count; i++)
					{
						// The saved reference is matched against each spinner item. Units located
						// IN are matched on function and start address only. UNIT485 units must
						// also match iUnit_id to ref_info_address. Units at any other location
						// never match.
						NodeUnit node = (NodeUnit)cboUnitFND.Adapter.GetItem(i);
						//원격수신장치 타입 In인 경우
						if (node.eUnitLocation == eUnitLocation.IN)
						{
							//function시작어드레스
							if (node.function == mNodeUnit.ref_info_function
								&& node.req_start_address == mNodeUnit.ref_info_start_address
								)
							{
								// The first match is selected and the search stops. If nothing
								// matches, the spinner keeps its default selection.
								cboUnitFND.SetSelection(i);
								break;
							}
						}
						else if (node.eUnitLocation == eUnitLocation.UNIT485)
						{
							if (node.iUnit_id == mNodeUnit.ref_info_address
								&& node.function == mNodeUnit.ref_info_function
								&& node.req_start_address == mNodeUnit.ref_info_start_address
								)
							{
								cboUnitFND.SetSelection(i);
								break;
							}
						}
					}

					//Arithmetic value 설정
					edtArithmeticOperationValue.Text = mNodeUnit.ref_calc_arithmeticOperationValue.ToString();

					//Arithmetic Operation #1 설정
					var arithmeticOperation = ExternalMethod.ParseEnum<eArithmeticOperation>(mNodeUnit.ref_calc_arithmeticOperation);
					// The stored operation text is parsed into eArithmeticOperation and becomes
					// the spinner's selected item.
					PelteLin.Common.FuncControl.SpinnerArithmeticOperationType(ref cboArithmeticOperation,
						this, arithmeticOperation);
				}
				else
				{
					// A new FND starts with operand 0, operation None, and the address from the
					// saved unit_address preference.
					edtArithmeticOperationValue.Text = "0";

					//Arithmetic Operation #1 설정
					PelteLin.Common.FuncControl.SpinnerArithmeticOperationType(ref cboArithmeticOperation,
						this, eArithmeticOperation.None);

					//Address #2 설정
					PelteLin.Common.FuncControl.Spinner485Addr(mListUnit485,
					ref cboAddress,
					this, unitAddress, 1, 255, false);
				}
			}
			catch (Exception ex)
			{
				// The exception is only logged, and the user gets no alert.
				PelteLin.Common.FuncLog.LogWrite(ex);
			}
		}
		/// <summary>
		/// 모터 컨트롤러
		/// </summary>
		void InitMotor()
		{
			// Only the address, state description and use-confirm sections are always shown. The
			// relay action and motor direction sections depend on the user and the unit below.
			try
			{
				layAddress.Visibility = ViewStates.Visible;
				layUnitStateDesc.Visibility = ViewStates.Visible;
				layUseConfirm.Visibility = ViewStates.Visible;


				//개발자 계정만 액츄에이터 동작 보이게 하자.
				if (BeanFactory.User.Developer)
				{
					// Only developer accounts can see and change the relay action.
					layRelayAction.Visibility = ViewStates.Visible;
				}
				else
				{
					layRelayAction.Visibility = ViewStates.Gone;
				}

				//동작리스트
				var list = FuncDictionary.InfoCodeList(eCodeType.MOTOR_ACTION);


				// The relay action method and both motor direction sections start hidden. Only the
				// existing-unit branch below can show the direction sections again.
				layRelayActionMethod.Visibility = ViewStates.Gone;

				//모터 방향
				layMotorDirection.Visibility = ViewStates.Gone;
				//모터방향 설명
				layMotorDirectionDesc.Visibility = ViewStates.Gone;

				//수정, 복사인 경우 데이타 셋팅
				//신규인 경우에는 셋팅 하지 않고 리턴
				if (mNodeUnit != null)
				{
					// The order of these branches matters: the version checks for MT_5DC and
					// MT_5AC must come before their general branch. For example, an MT_5DC at
					// version 0.05 gets only NORMAL and ACTION_STOP_100MS. At 0.5 it keeps the
					// full list with no direction. At 1.01 it keeps the full list and shows
					// direction.
					if ((mNodeUnit.eUnitType == eUnitType.MT_5DC)
						&& mNodeUnit.unitVersion_f < 0.07)
					{
						// Older MT_5DC firmware is limited to the two basic actions.
						list = list.Where(
							n => n.codeValue == eUnitRelayAction.NORMAL.ToString()
							|| n.codeValue == eUnitRelayAction.ACTION_STOP_100MS.ToString()
							).ToList();
					}
					else if (mNodeUnit.eUnitType == eUnitType.MT_5AC
						&& mNodeUnit.unitVersion_f < 0.08)
					{
						// Older MT_5AC firmware is limited to the same two actions. Its version
						// threshold is 0.08, not 0.07.
						list = list.Where(
							n => n.codeValue == eUnitRelayAction.NORMAL.ToString()
						|| n.codeValue == eUnitRelayAction.ACTION_STOP_100MS.ToString()
						).ToList();
					}
					else if (mNodeUnit.eUnitType == eUnitType.MT_5DC
						|| mNodeUnit.eUnitType == eUnitType.MT_5AC)
					{
						// Direction is offered only from version 1.01 on. Between the restriction
						// threshold and 1.01 the full action list shows, but direction stays
						// hidden.
						if (mNodeUnit.unitVersion_f >= 1.01)
						{
							layMotorDirection.Visibility = ViewStates.Visible;
							//모터방향 설명
							layMotorDirectionDesc.Visibility = ViewStates.Visible;
						}
					}
					else if (mNodeUnit.eUnitType == eUnitType.MT_8DC ||
						mNodeUnit.eUnitType == eUnitType.MT_FDC)
					{
						// MT_8DC and MT_FDC always keep the full action list and always show
						// direction, whatever their version.
						layMotorDirection.Visibility = ViewStates.Visible;
						//모터방향 설명
						layMotorDirectionDesc.Visibility = ViewStates.Visible;
					}
					else
					{
						// Any non-motor type handled here is limited to the NORMAL action.
						list = list.Where(n => n.codeValue == eUnitRelayAction.NORMAL.ToString()).ToList();
					}


					/*
					 Address =1
					 Id UnitName
					 상태표시 설명
					 사용구분

					 모터 장치의 경우는 Address 1개의 노드 ID를 사용하므로
					 UnitName 등은 수정할 수 없다.
					 */
					PelteLin.Common.FuncControl.Spinner485Addr(
						mListUnit485,
						ref cboAddress,
						this,
						PelteLin.Common.ExternalMethod.ToInt(mNodeUnit.unit_id),
						1, 255, true);


					// The toggle time and the stored purposeKey fill the relay action fields. The
					// code list filtered above decides which actions can be preselected.
					edtRelayActionTime.Text = mNodeUnit.io_toggle_time.ToString();
					FuncControl.SpinnerCode(list, ref cboRelayAction, this, true, mNodeUnit.purposeKey, "", eAlignH.Left);
				}
				else
				{
					eUnitType eUnitType;
					// For a new unit the type comes from mNodeUnitType. If codeValue names no
					// eUnitType, Enum.Parse throws and the outer catch only logs it.
					eUnitType = (eUnitType)Enum.Parse(typeof(eUnitType), mNodeUnitType.codeValue);

					// All four motor types start with the same two actions, whatever their
					// firmware version. The direction sections stay hidden for new units.
					if (eUnitType == eUnitType.MT_5DC
						|| eUnitType == eUnitType.MT_5AC
						|| eUnitType == eUnitType.MT_8DC
						|| eUnitType == eUnitType.MT_FDC)
					{
						list = list.Where(
							n => n.codeValue == eUnitRelayAction.NORMAL.ToString()
							|| n.codeValue == eUnitRelayAction.ACTION_STOP_100MS.ToString()
							).ToList();
					}
					else
					{
						list = list.Where(n => n.codeValue == eUnitRelayAction.NORMAL.ToString()).ToList();
					}


					// A new motor unit starts with address 0 as the preselected value in the 1 to
					// 255 list.
					PelteLin.Common.FuncControl.Spinner485Addr(mListUnit485,
							ref cboAddress,
							this,
							0, 1, 255, true);
					//Address 리스트 셋팅

					edtRelayActionTime.Text = "";
					// The relay action spinner has no preselection here because the key is empty.
					FuncControl.SpinnerCode(list, ref cboRelayAction, this, true, "", "", eAlignH.Left);
					//액추에이터의 경우 설정파일 중 상태표시 설명 기본 코드를 모터로
					for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
					{
						// The default state description is the first row whose codeValue3 is
						// MOTOR. If there is none, the current selection stays.
						NodeCode node = (NodeCode)cboUnitStateDesc.Adapter.GetItem(i);
						if (node.codeValue3 == eUnitStateDescDefault.MOTOR.ToString())
						{
							cboUnitStateDesc.SetSelection(i);
							break;
						}
					}
				}

				//모터방향 셋팅
				for (int i = 0; i < cboMotorDirection.Adapter.Count; i++)
				{
					// Only an existing unit preselects a direction, by matching codeValue to the
					// text of unit_correction_value. For a new unit the condition is false on
					// every row.
					NodeCode node = (NodeCode)cboMotorDirection.Adapter.GetItem(i);
					if (mNodeUnit != null && node.codeValue == mNodeUnit.unit_correction_value.ToString())
					{
						cboMotorDirection.SetSelection(i);
						break;
					}
				}


			}
			catch (Exception ex)
			{
				FuncLog.LogWrite(ex);
			}
		}

		/// <summary>
		/// 바람방향 측정기
		/// </summary>
		void InitWindDirection()
		{
			// Only the address and north-setting sections are shown.
			try
			{
				layAddress.Visibility = ViewStates.Visible;
				laySettingNorth.Visibility = ViewStates.Visible;

				//수정, 복사인 경우 데이타 셋팅
				//신규인 경우에는 셋팅 하지 않고 리턴
				if (mNodeUnit != null)
				{
					//Address 리스트 셋팅
					PelteLin.Common.FuncControl.Spinner485Addr(mListUnit485,
						ref cboAddress,
						this,
						PelteLin.Common.ExternalMethod.ToInt(mNodeUnit.unit_id),
						1, 255, true);
				}
				else
				{
					PelteLin.Common.FuncControl.Spinner485Addr(mListUnit485,
					ref cboAddress,
					this,
					0, 1, 255, true);
				}

				//기기 정보 조회
				NodeUnit485 nodeUnit485 = DMLUnit485.GetInformationUnitID(mMacAddress, mUnitID);

				//북향설정 값 세팅
				if (mNodeUnit != null)
				{
					// The button's Tag keeps the raw correction value. Its text, "북향설정 - "
					// followed by a direction string, is built from the device type key, its
					// current reading and that correction.
					BtnSettingNorth.Tag = mNodeUnit.unit_correction_value;
					BtnSettingNorth.Text = "북향설정 - " + FuncStateString.UnitWindDirection(
						nodeUnit485.unitTypeKey, nodeUnit485.unitValue, mNodeUnit.unit_correction_value);
				}


			}
			catch (Exception ex)
			{
				FuncLog.LogWrite(ex);
			}
		}
		/// <summary>
		/// 풍속측정기
		/// </summary>
		void InitWindSpeed()
		{
			try
			{
				// A wind speed meter needs only an address. Existing units preselect their
				// unit_id, and new ones start at 0.
				layAddress.Visibility = ViewStates.Visible;

				//수정, 복사인 경우 데이타 셋팅
				//신규인 경우에는 셋팅 하지 않고 리턴
				if (mNodeUnit != null)
				{
					//Address 리스트 셋팅
					PelteLin.Common.FuncControl.Spinner485Addr(mListUnit485,
						ref cboAddress,
						this,
						PelteLin.Common.ExternalMethod.ToInt(mNodeUnit.unit_id),
						1, 255, true);
				}
				else
				{
					PelteLin.Common.FuncControl.Spinner485Addr(mListUnit485,
					ref cboAddress,
					this,
					0, 1, 255, true);
				}
			}
			catch (Exception ex)
			{
				FuncLog.LogWrite(ex);
			}
		}

		/// <summary>
		///  #2  Add 제어장치 명령어 FX-R4(원격제어기), FX-4C(RF FND)
		/// </summary>
		void Init485Environment(eUnitType eUnitType, string pUnitType)
		{
			try
			{
				// These are the sections for choosing a request command and a reference MAC.
				layAddress.Visibility = ViewStates.Visible;
				layRequestAction.Visibility = ViewStates.Visible;

				layRelayRefMac.Visibility = ViewStates.Visible;

				// The saved unit_address preference becomes the default address for a new unit,
				// just as in InitFND.
				int unitAddress = PelteLin.Common.ExternalMethod.ToInt(
				 PelteLin.Common.FuncSystem.getPreferencesString(this, PelteLin.Common.Const.eSaveKey.unit_address.ToString()));

				//FX-R4의 경우 명령어 리스트 셋팅
				var list = FuncDictionary.InfoCodeGroupSubKeyList(eCodeType.CTRL_485_TYPE, pUnitType, eCodeTypeGroup.COMMAND_VAL, eCodeTypeSubKey.REQUEST);
				// The command list holds the CTRL_485_TYPE codes for pUnitType that are in the
				// COMMAND_VAL group with the REQUEST subkey. It is loaded before any selection is
				// made.
				FuncControl.SpinnerCode(list, ref cboRequestAction, this, true, "", "", eAlignH.Left);


				//수정, 복사인 경우 데이타 셋팅
				//신규인 경우에는 셋팅 하지 않고 리턴
				if (mNodeUnit != null)
				{
					//Address 리스트 셋팅
					PelteLin.Common.FuncControl.Spinner485Addr(mListUnit485,
						ref cboAddress,
						this,
						PelteLin.Common.ExternalMethod.ToInt(mNodeUnit.unit_id),
						1, 255, false);


					// A command is identified by two values: codeValue must equal the stored
					// function and codeValue2 the stored start address.
					NodeCode nodeCode = (list.Find(n => n.codeValue == mNodeUnit.function.ToString()
					&& n.codeValue2 == mNodeUnit.req_start_address.ToString()));
					//function과 시작어드레스 값으로 Spinner에 보여지는 위치 확인
					if (nodeCode != null)
					{
						// The spinner is positioned by the code's own position field, not by its
						// index in the list. If no code matches, the selection is left as it was.
						cboRequestAction.SetSelection(nodeCode.position);
					}
				}
				else
				{
					PelteLin.Common.FuncControl.Spinner485Addr(mListUnit485,
					ref cboAddress,
					this,
					unitAddress, 1, 255, false);
				}
			}
			catch (Exception ex)
			{
				FuncLog.LogWrite(ex);
			}
		}
		/// <summary>
		/// V485센서,GW장치 Add 
		/// </summary>
		/// <param name="eUnitType">eUnitType</param>
		/// <param name="pUnitType">구분타입값</param>
		void InitV485(eUnitType eUnitType, string pUnitType)
		{
			try
			{
				// V485 units use the address, relay action, reference MAC, state description and
				// use-confirm sections.
				layAddress.Visibility = ViewStates.Visible;
				layRelayAction.Visibility = ViewStates.Visible;
				layRelayRefMac.Visibility = ViewStates.Visible;
				layUnitStateDesc.Visibility = ViewStates.Visible;
				layUseConfirm.Visibility = ViewStates.Visible;

				//동작리스트 셋팅
				var list = FuncDictionary.InfoCodeList(eCodeType.V485_ACTION);

				//수정, 복사인 경우 데이타 셋팅
				//신규인 경우에는 셋팅 하지 않고 리턴
				if (mNodeUnit != null)
				{
					//Address 리스트 셋팅
					PelteLin.Common.FuncControl.Spinner485Addr(mListUnit485,
						ref cboAddress,
						this,
						PelteLin.Common.ExternalMethod.ToInt(mNodeUnit.unit_id),
						1, 255, true);

					// An existing unit preselects its V485 action through purposeKey.
					FuncControl.SpinnerCode(list, ref cboRelayAction, this, true, mNodeUnit.purposeKey, "", eAlignH.Left);
				}
				else
				{
					//Address 리스트 셋팅
					PelteLin.Common.FuncControl.Spinner485Addr(mListUnit485,
							ref cboAddress,
							this,
							0, 1, 255, true);

					// A new unit gets the V485 action list with nothing chosen.
					FuncControl.SpinnerCode(list, ref cboRelayAction, this, true, "", "", eAlignH.Left);

					//Unit State Value Description #1 설정 - V485SAVE : Relay
					for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
					{
						// A new V485 unit defaults to the first state description whose codeValue3
						// is RELAY.
						NodeCode node = (NodeCode)cboUnitStateDesc.Adapter.GetItem(i);
						if (node.codeValue3 == eUnitStateDescDefault.RELAY.ToString())
						{
							cboUnitStateDesc.SetSelection(i);
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				FuncLog.LogWrite(ex);
			}
		}
		/// <summary>
		/// BtnApply_Click
		/// </summary>
		async void BtnApply_Click(object sender, EventArgs e)
		{
			try
			{
				FuncSystem.Vibrator(this, 30);

				NetworkAccess networkAccess = FuncNetwork.isNetworkState(this);

				// Without an internet connection the activity just closes: nothing is saved and no
				// alert is shown.
				if (networkAccess != NetworkAccess.Internet)
				{
					Finish();
					return;
				}

				// The progress dialog and the progress bar are ended once at the bottom of the
				// method, on both the success and the failure path.
				FuncLog.AlertProgress(this, string.Format("설정을 등록 중입니다."));
				if (progressBar != null) { progressBar.Visibility = ViewStates.Visible; }
				bool rt = false;
				eUnitType eUnitType = eUnitType.NONE;
				// If parsing fails, eUnitType stays NONE. The switch then takes the default branch
				// and treats the unit as a 485 device.
				try
				{
					eUnitType = (eUnitType)Enum.Parse(typeof(eUnitType), mNodeUnitType.codeValue);

				}
				catch (Exception ex)
				{
					System.Console.WriteLine(ex.StackTrace);
				}

				switch (eUnitType)
				{
					// Each mode maps to a helper the same way: UPDATE writes "Y", DELETE writes
					// "N" through the same update call, and ADD and COPY both add. If mMode
					// matches none of these, rt stays false.
					case eUnitType.RELAY:
						if (mMode == eMode.UPDATE.ToString())
						{
							rt = UpdateIO("Y", eUnitGroup.POWER);
						}
						else if (mMode == eMode.DELETE.ToString())
						{
							rt = UpdateIO("N", eUnitGroup.POWER);
						}
						else if (mMode == eMode.ADD.ToString())
						{
							rt = AddIO(eUnitType, eUnitGroup.POWER);
						}
						else if (mMode == eMode.COPY.ToString())
						{
							rt = AddIO(eUnitType, eUnitGroup.POWER);
						}
						break;
					// Extension units follow the relay pattern, but under the EXT group.
					case eUnitType.EXT:
						if (mMode == eMode.UPDATE.ToString())
						{
							rt = UpdateIO("Y", eUnitGroup.EXT);
						}
						else if (mMode == eMode.DELETE.ToString())
						{
							rt = UpdateIO("N", eUnitGroup.EXT);
						}
						else if (mMode == eMode.ADD.ToString())
						{
							rt = AddIO(eUnitType, eUnitGroup.EXT);
						}
						else if (mMode == eMode.COPY.ToString())
						{
							rt = AddIO(eUnitType, eUnitGroup.EXT);
						}
						break;
					// Plain and environment sensors share one path under the SENSOR group.
					case eUnitType.SENSOR:
					case eUnitType.ENVIRONMENT_SENSOR:
						if (mMode == eMode.UPDATE.ToString())
						{
							rt = UpdateIO("Y", eUnitGroup.SENSOR);
						}
						else if (mMode == eMode.DELETE.ToString())
						{
							rt = UpdateIO("N", eUnitGroup.SENSOR);
						}
						else if (mMode == eMode.ADD.ToString())
						{
							rt = AddIO(eUnitType, eUnitGroup.SENSOR);
						}
						else if (mMode == eMode.COPY.ToString())
						{
							rt = AddIO(eUnitType, eUnitGroup.SENSOR);
						}
						break;
					// IR units have their own update, delete and add helpers and do not pass a
					// "Y"/"N" flag.
					case eUnitType.IR:
						if (mMode == eMode.UPDATE.ToString())
						{
							rt = UpdateIR();
						}
						else if (mMode == eMode.DELETE.ToString())
						{
							rt = DeleteIR();
						}
						else if (mMode == eMode.ADD.ToString())
						{
							rt = AddIR(eUnitType, eUnitGroup.IR);
						}
						else if (mMode == eMode.COPY.ToString())
						{
							rt = AddIR(eUnitType, eUnitGroup.IR);
						}
						break;
					// Every other type, including NONE after a failed parse, goes to the Unit485
					// helpers. The raw codeValue is passed along with the parsed type.
					default:    //485 Controller/Sensor
						if (mMode == eMode.UPDATE.ToString())
						{
							rt = UpdateUnit485(eUnitType, mNodeUnitType.codeValue, "Y", eUnitGroup.UNIT485);
						}
						else if (mMode == eMode.DELETE.ToString())
						{
							rt = DeleteUnit485(eUnitType, mNodeUnitType.codeValue, "N", eUnitGroup.UNIT485);
						}
						else if (mMode == eMode.ADD.ToString())
						{
							rt = AddUnit485(eUnitType, mNodeUnitType.codeValue, eUnitGroup.UNIT485);
						}
						else if (mMode == eMode.COPY.ToString())
						{
							rt = AddUnit485(eUnitType, mNodeUnitType.codeValue, eUnitGroup.UNIT485);
						}
						break;
				}

				if (rt)
				{
					// On a successful add, copy or delete, the gateway is told to reconnect. The
					// code then waits 4000 ms before closing. An update closes at once.
					if (mMode != eMode.UPDATE.ToString())
					{
						PelteLin.REST.DMLGateway.CommandController(mNodeGateway.mac_address, eCMDPowerController.RECONNECT, 0, 0, "");
						await Task.Delay(4000);
						Finish();
					}
					else
					{
						Finish();
					}
				}
				else
				{
					// Only the four known modes get an alert. For ADD and COPY, the message says
					// the device is already registered.
					if (mMode == eMode.UPDATE.ToString())
					{
						FuncLog.Alert(this, "제어장치 업데이트에 실패하였습니다.");
					}
					else if (mMode == eMode.DELETE.ToString())
					{
						FuncLog.Alert(this, "제어장치 제거에 실패하였습니다.");
					}
					else if (mMode == eMode.ADD.ToString())
					{
						FuncLog.Alert(this, "제어장치 추가에 실패하였습니다. ( 이미 등록된 기기 입니다.");
					}
					else if (mMode == eMode.COPY.ToString())
					{
						FuncLog.Alert(this, "제어장치 추가에 실패하였습니다. ( 이미 등록된 기기 입니다.");
					}
				}
				if (progressBar != null) { progressBar.Visibility = ViewStates.Gone; }
			}
			catch (Exception ex)
			{
				// A thrown exception gives the same per-mode alerts, but the ADD and COPY messages
				// leave out the "already registered" note.
				FuncLog.LogWrite(ex);

				if (mMode == eMode.UPDATE.ToString())
				{
					FuncLog.Alert(this, "제어장치 업데이트에 실패하였습니다.");
				}
				else if (mMode == eMode.DELETE.ToString())
				{
					FuncLog.Alert(this, "제어장치 제거에 실패하였습니다.");
				}
				else if (mMode == eMode.ADD.ToString())
				{
					FuncLog.Alert(this, "제어장치 추가에 실패하였습니다.");
				}
				else if (mMode == eMode.COPY.ToString())
				{
					FuncLog.Alert(this, "제어장치 추가에 실패하였습니다.");
				}
			}



			// This runs after both the normal path and the catch, even after Finish has been
			// called, so the progress dialog is always ended.
			FuncLog.AlertProgressEnd(string.Format("설정 등록 중입니다."));
			if (progressBar != null) { progressBar.Visibility = ViewStates.Gone; }
		}
	}
}
