/*
 * Event handlers for a unit setup screen. Spinner selections are copied into the activity's fields
 * (purpose of use, 485 address, requested action, unit type, motor direction, gateway relay), and
 * they decide which option rows are shown. Click handlers build a suggested unit name, read a
 * wind-direction value for the north setting and send an IR test signal, while text-change
 * handlers cap the relay action time fields. When mNodeUnit is set, selections are restored from
 * its stored values; when it is null, default entries are picked. Several handlers read fields
 * that other handlers fill, so the name and the time caps depend on which selections have already
 * fired, and most handlers log any exception through FuncLog.LogWrite and keep whatever changes
 * were made before it.
 */
namespace PelteLin.SubActivity.Unit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.Net;
    using Android.OS;
    using Android.Runtime;
    using Android.Text;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using PelteLin.Common;
    using PelteLin.Models;
    using PelteLin.REST;

    public partial class Add : Activity
    {
        /// <summary>
        /// Fills edtUnitName with a name built from the current selections. Nothing happens unless
        /// both mNodeUnitLocation and mNodeUnitType are set, and location keys other than IN and
        /// UNIT485 leave the text untouched.
        /// </summary>
        void TxtUnitName_Click(object sender, EventArgs e)
        {
            try
            {
                // The "== null) == false" form is a plain not-null test on both fields.
                if ((mNodeUnitLocation == null) == false &&
                    (mNodeUnitType == null) == false)
                {
                    // For the IN location the name comes from the gateway relay chosen in
                    // cboUnitSeq, or from the selected IR signal when that spinner's item is not a
                    // NodeGatewayRelay. With mNodeAddress null nothing is written in either case.
                    if (mNodeUnitLocation.Key == Const.eUnitLocation.IN.ToString())
                    {
                        if (mNodeAddress != null)
                        {
                            // The "is" test is also false for a null selection, so an empty
                            // cboUnitSeq leads into the IR branch below.
                            if (cboUnitSeq.SelectedItem is NodeGatewayRelay)
                            {
                                NodeGatewayRelay nodeGatewayRelay = (NodeGatewayRelay)cboUnitSeq.SelectedItem;
                                if (nodeGatewayRelay != null)
                                {
                                    // When the purpose-of-use row is visible, the second word is
                                    // the purpose description; otherwise it is the unit type's
                                    // text. For example, a relay whose text is "R1" and a
                                    // description "Pump" give "R1 Pump".
                                    if (layPurposeOfUse.Visibility == Android.Views.ViewStates.Visible)
                                    {
                                        NodeCode nodeCodePurposeOfUse = (NodeCode)cboPurposeOfUse.SelectedItem;
                                        edtUnitName.Text = string.Format("{0} {1}", nodeGatewayRelay, nodeCodePurposeOfUse.Description);
                                    }
                                    else
                                        edtUnitName.Text = string.Format("{0} {1}", nodeGatewayRelay, mNodeUnitType);
                                }
                            }
                            else
                            {
                                //적외선
                                NodeIRInfo nodeIRInfo = (NodeIRInfo)cboIRSignal.SelectedItem;
                                // Only the IR entry's comments text is used, with no relay or type
                                // part.
                                edtUnitName.Text = string.Format("{0}", nodeIRInfo.comments);
                            }
                        }
                        
                    }
                    else if (mNodeUnitLocation.Key == Const.eUnitLocation.UNIT485.ToString())
                    {
                        // For UNIT485 the name starts with "#" and the address text. When the
                        // request-action row is visible, the suffix is the action's description
                        // instead of the unit type, so address "3" with action "Temp" becomes "#3
                        // Temp".
                        if (layRequestAction.Visibility == Android.Views.ViewStates.Visible)
                        {
                            edtUnitName.Text = string.Format("#{0} {1}", mNodeAddress, mNodeRequestAction.Description);
                        }
                        else
                            edtUnitName.Text = string.Format("#{0} {1}", mNodeAddress, mNodeUnitType);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as reading Description or comments from a null selection, is
                // only logged, and edtUnitName keeps its earlier text.
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// Reacts to a new purpose of use: it stores the choice in mNodePurposeOfUse, parses its
        /// codeValue as an eEnvironmentSensor and shows the rows that sensor needs.
        /// </summary>
        void CboPurposeOfUse_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // All three optional rows are hidden first, so switching purposes never leaves the
                // previous purpose's rows on screen. Purposes that reveal nothing end with all
                // three rows hidden.
                layRelayActionMethod.Visibility = Android.Views.ViewStates.Gone;
                layRelayActionMethod2.Visibility = Android.Views.ViewStates.Gone;
                layUnitStateDesc.Visibility = Android.Views.ViewStates.Gone;

                mNodePurposeOfUse = (NodeCode)((Spinner)sender).SelectedItem;
                Const.eEnvironmentSensor eEnvironmentSensor = Const.eEnvironmentSensor.None;
                // Enum.Parse throws when codeValue is not an eEnvironmentSensor name; the catch
                // then logs it and the rows stay hidden.
                eEnvironmentSensor = (Const.eEnvironmentSensor)Enum.Parse(typeof(Const.eEnvironmentSensor), mNodePurposeOfUse.codeValue);

                switch (eEnvironmentSensor)
                {
                    case Const.eEnvironmentSensor.WATERLEVEL:
                        {
                            layUnitStateDesc.Visibility = Android.Views.ViewStates.Visible;
                            if (mNodeUnit != null)
                            {
                                // Restores the stored state by selecting the first adapter entry
                                // whose Key equals mNodeUnit.relayStateKey. If nothing matches,
                                // the spinner keeps its current selection.
                                for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboUnitStateDesc.Adapter.GetItem(i);
                                    if (nodeCode.Key == mNodeUnit.relayStateKey)
                                    {
                                        cboUnitStateDesc.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Without a stored unit, the default is the first entry whose
                                // codeValue3 equals the WATER_LEVEL name.
                                for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboUnitStateDesc.Adapter.GetItem(i);
                                    if (nodeCode.codeValue3 == Const.eUnitStateDescDefault.WATER_LEVEL.ToString())
                                    {
                                        cboUnitStateDesc.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    case Const.eEnvironmentSensor.SUPPLY:
                        {
                            // The supply purpose reuses the relay action time row with its own
                            // label, a 1-1000 hint and an empty unit label.
                            // EdtRelayActionTime_TextChanged applies the matching 1000 cap.
                            txtRelayActionMethod.Text = "PC/ ℓ"; //단위 양액기
                            edtRelayActionTime.Hint = "1-1000";
                            txtRelayActionMethodUnit.Text = "";

                            // A stored unit shows its io_toggle_time; otherwise the field starts
                            // at "1".
                            if (mNodeUnit != null)
                                edtRelayActionTime.Text = mNodeUnit.io_toggle_time.ToString();
                            else
                                edtRelayActionTime.Text = "1";

                            layRelayActionMethod.Visibility = Android.Views.ViewStates.Visible;
                            // This row is kept hidden so only the first action row is shown for
                            // this purpose.
                            layRelayActionMethod2.Visibility = Android.Views.ViewStates.Gone;
                        }
                        break;
                    // These sensor types add no rows, so after the reset above all three rows stay
                    // hidden.
                    case Const.eEnvironmentSensor.TEMPERATURE:
                        break;
                    case Const.eEnvironmentSensor.TEMPERATURE_HUMIDITY:
                        break;
                    case Const.eEnvironmentSensor.ILLUMINATION:
                        break;
                }

            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }
        /// <summary>
        /// Records the chosen 485 address. Its addr is saved to preferences under the unit_address
        /// key only when mNodeUnit is null; while mNodeUnit is set, the saved value is left alone.
        /// </summary>
        void CboAddress_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            mNodeAddress = (NodeUnit485)((Spinner)sender).SelectedItem;
            if (mNodeUnit == null)
                PelteLin.Common.FuncSystem.setPreferences(this, Const.eSaveKey.unit_address.ToString(), mNodeAddress.addr);
        }
        /// <summary>
        /// Updates the IR test button label for the selected signal. The ir_code is appended only
        /// when BeanFactory.User.Setup is true, and a null selection leaves the label as it was.
        /// </summary>
        void CboIRSignal_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            NodeIRInfo nodeIRInfo = (NodeIRInfo)cboIRSignal.SelectedItem;
            if (nodeIRInfo != null)
            {
                if (BeanFactory.User.Setup)
                    BtnIRTest.Text = string.Format("신호 테스트 - {0}", nodeIRInfo.ir_code);
                else
                    BtnIRTest.Text = string.Format("신호 테스트");
            }
        }
        /// <summary>
        /// Reacts to a new request action. It stores the action, re-reads mNodeUnitType from
        /// cboUnitType so both fields match the screen, and then, per unit type, shows rows and
        /// restores or defaults the related spinners.
        /// </summary>
        void CboRequestAction_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                mNodeRequestAction = (NodeCode)((Spinner)sender).SelectedItem;

                Const.eUnitType eUnitType = Const.eUnitType.NONE;
                mNodeUnitType = (NodeCode)cboUnitType.SelectedItem;

                // Parsing throws for a codeValue that is not an eUnitType name, and the catch logs
                // it before any row changes.
                eUnitType = (Const.eUnitType)Enum.Parse(typeof(Const.eUnitType), mNodeUnitType.codeValue);

                switch (eUnitType)
                {
                    // RM_5C2 hands all of its row setup to InitRelayRM485, with both flags false.
                    case Const.eUnitType.RM_5C2:
                        {
                            InitRelayRM485(false, false);
                        }
                        break;
                    // WANGJO_RELAY8 and LSLV_G100 run the same steps: they show the state and
                    // use-confirm rows, then either restore from the stored unit or apply
                    // defaults.
                    case Const.eUnitType.WANGJO_RELAY8:
                        {
                            layUnitStateDesc.Visibility = Android.Views.ViewStates.Visible;
                            layUseConfirm.Visibility = Android.Views.ViewStates.Visible;
                            if (mNodeUnit != null)
                            {
                                // The address spinner is rebuilt from mListUnit485. The stored
                                // unit_id, passed through ExternalMethod.ToInt, is the value to
                                // select, with 1 and 255 as the range arguments, and the relay
                                // type spinner gets the stored eRelayType.
                                FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, ExternalMethod.ToInt(mNodeUnit.unit_id), 1, 255, true);
                                PelteLin.Common.FuncControl.SpinnerRelayType(ref cboRelayType, this, mNodeUnit.eRelayType.ToString());
                            }
                            else
                            {
                                // A new unit starts with relay type NC and the first state entry
                                // whose codeValue3 equals the RELAY name. If no entry matches, the
                                // state selection is unchanged.
                                PelteLin.Common.FuncControl.SpinnerRelayType(ref cboRelayType, this, Const.eRelayType.NC.ToString());
                                for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboUnitStateDesc.Adapter.GetItem(i);
                                    if (nodeCode.codeValue3 == Const.eUnitStateDescDefault.RELAY.ToString())
                                    {
                                        cboUnitStateDesc.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    // Same steps as the branch above, for this unit type.
                    case Const.eUnitType.LSLV_G100:
                        {
                            layUnitStateDesc.Visibility = Android.Views.ViewStates.Visible;
                            layUseConfirm.Visibility = Android.Views.ViewStates.Visible;
                            if (mNodeUnit != null)
                            {
                                FuncControl.Spinner485Addr(mListUnit485, ref cboAddress, this, ExternalMethod.ToInt(mNodeUnit.unit_id), 1, 255, true);
                                PelteLin.Common.FuncControl.SpinnerRelayType(ref cboRelayType, this, mNodeUnit.eRelayType.ToString());
                            }
                            else
                            {
                                PelteLin.Common.FuncControl.SpinnerRelayType(ref cboRelayType, this, Const.eRelayType.NC.ToString());
                                for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
                                {
                                    NodeCode nodeCode = (NodeCode)cboUnitStateDesc.Adapter.GetItem(i);
                                    if (nodeCode.codeValue3 == Const.eUnitStateDescDefault.RELAY.ToString())
                                    {
                                        cboUnitStateDesc.SetSelection(i);
                                        break;
                                    }
                                }
                            }
                            
                        }
                        break;
                    case Const.eUnitType.SM_BCT:
                        {
                            // For SM_BCT, the action's subKeyAction chooses the rows. A value that
                            // is not in eSubKeyActionSM_BCT makes Enum.Parse throw, and the catch
                            // logs it.
                            switch ((Const.eSubKeyActionSM_BCT)Enum.Parse(typeof(Const.eSubKeyActionSM_BCT), mNodeRequestAction.subKeyAction))
                            {
                                case Const.eSubKeyActionSM_BCT.BLOCKOUT:
                                    {
                                        // Blackout shows the state row. It restores relayStateKey
                                        // for a stored unit, or selects the BLACKOUT default entry
                                        // otherwise.
                                        layUnitStateDesc.Visibility = Android.Views.ViewStates.Visible;
                                        if (mNodeUnit != null)
                                        {
                                            for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
                                            {
                                                NodeCode nodeCode = (NodeCode)cboUnitStateDesc.Adapter.GetItem(i);
                                                if (nodeCode.Key == mNodeUnit.relayStateKey)
                                                {
                                                    cboUnitStateDesc.SetSelection(i);
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
                                            {
                                                NodeCode nodeCode = (NodeCode)cboUnitStateDesc.Adapter.GetItem(i);
                                                if (nodeCode.codeValue3 == Const.eUnitStateDescDefault.BLACKOUT.ToString())
                                                {
                                                    cboUnitStateDesc.SetSelection(i);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                // Temperature and current readings hide the state row.
                                case Const.eSubKeyActionSM_BCT.TEMP:
                                    {
                                        layUnitStateDesc.Visibility = Android.Views.ViewStates.Gone;
                                    }
                                    break;
                                case Const.eSubKeyActionSM_BCT.CURRENT:
                                    {
                                        layUnitStateDesc.Visibility = Android.Views.ViewStates.Gone;
                                    }
                                    break;
                            }
                        }
                        break;
                    case Const.eUnitType.SM_420:
                        {
                            // For SM_420, the subKeyAction chooses between two cases. The 4-20mA
                            // input shows the state and decimal-point rows, while plain current or
                            // voltage input hides them.
                            switch ((Const.eSubKeyActionSM_420)Enum.Parse(typeof(Const.eSubKeyActionSM_420), mNodeRequestAction.subKeyAction))
                            {
                                case Const.eSubKeyActionSM_420.DCA4_20:
                                    {
                                        layUnitStateDesc.Visibility = Android.Views.ViewStates.Visible;
                                        layDecimalPoint.Visibility = Android.Views.ViewStates.Visible;
                                        // With a stored unit, the state selection is restored and
                                        // the decimal-point spinner is filled from setting codes.
                                        // Without one, the generic decimal-point spinner is used
                                        // instead.
                                        if (mNodeUnit != null)
                                        {
                                            for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
                                            {
                                                NodeCode nodeCode = (NodeCode)cboUnitStateDesc.Adapter.GetItem(i);
                                                if (nodeCode.Key == mNodeUnit.relayStateKey)
                                                {
                                                    cboUnitStateDesc.SetSelection(i);
                                                    break;
                                                }
                                            }

                                            // Keeps only code groups whose codeType is SETTING,
                                            // whose Key is the SM_420 name and whose subGroup is
                                            // the DCA4_20_DECIMAL name. These become the
                                            // decimal-point choices, and the stored
                                            // unit_correction_value, as text, picks the selected
                                            // one.
                                            var listCode = BeanFactory.Info.listCodeGroup.Where(i => (i.codeType == Const.eCodeType.SETTING.ToString())
                                                && (i.Key == Const.eUnitType.SM_420.ToString())
                                                && (i.subGroup == Const.eSettingHoldingMode.DCA4_20_DECIMAL.ToString())).ToList();
                                            if ((mNodeUnit == null) == false)
                                                PelteLin.Common.FuncControl.SpinnerCodeValue(listCode, ref cboDecimalPoint, this, mNodeUnit.unit_correction_value.ToString(), Const.eAlignH.Left);
                                            else
                                                PelteLin.Common.FuncControl.SpinnerCodeValue(listCode, ref cboDecimalPoint, this, "", Const.eAlignH.Left);
                                        }
                                        else
                                            PelteLin.Common.FuncControl.SpinnerDecimalPoint(ref cboDecimalPoint, this, 0, 0, 2);
                                        
                                    }
                                    break;
                                case Const.eSubKeyActionSM_420.DCA:
                                    {
                                        // For plain current and voltage inputs, the min and max
                                        // rows are hidden, and so are the 4-20mA rows.
                                        layDataMin.Visibility = Android.Views.ViewStates.Gone;
                                        layDataMax.Visibility = Android.Views.ViewStates.Gone;
                                        layUnitStateDesc.Visibility = Android.Views.ViewStates.Gone;
                                        layDecimalPoint.Visibility = Android.Views.ViewStates.Gone;
                                    }
                                    break;
                                case Const.eSubKeyActionSM_420.DCV:
                                    {
                                        layDataMin.Visibility = Android.Views.ViewStates.Gone;
                                        layDataMax.Visibility = Android.Views.ViewStates.Gone;
                                        layUnitStateDesc.Visibility = Android.Views.ViewStates.Gone;
                                        layDecimalPoint.Visibility = Android.Views.ViewStates.Gone;
                                    }
                                    break;
                            }
                        }
                        break;
                    // Both DI unit types share one sub-action switch.
                    case Const.eUnitType.DI_W06:
                    case Const.eUnitType.DI_D04:
                        {
                            switch ((Const.eSubKeyActionDI)Enum.Parse(typeof(Const.eSubKeyActionDI), mNodeRequestAction.subKeyAction))
                            {
                                // NONE hides the state row.
                                case Const.eSubKeyActionDI.NONE:
                                    layUnitStateDesc.Visibility = Android.Views.ViewStates.Gone;
                                    break;
                                // Each output action from DO0 to DO5 shows the state row and, for
                                // a stored unit, restores its relayStateKey. Without a stored
                                // unit, whatever state entry is already selected stays.
                                case Const.eSubKeyActionDI.DO0:
                                case Const.eSubKeyActionDI.DO1:
                                case Const.eSubKeyActionDI.DO2:
                                case Const.eSubKeyActionDI.DO3:
                                case Const.eSubKeyActionDI.DO4:
                                case Const.eSubKeyActionDI.DO5:
                                    {
                                        layUnitStateDesc.Visibility = Android.Views.ViewStates.Visible;
                                        if (mNodeUnit != null)
                                        {
                                            for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
                                            {
                                                NodeCode nodeCode = (NodeCode)cboUnitStateDesc.Adapter.GetItem(i);
                                                if (nodeCode.Key == mNodeUnit.relayStateKey)
                                                {
                                                    cboUnitStateDesc.SetSelection(i);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// Caps the second action time field: any value above 250 triggers a toast and clears the
        /// field, so "300" is wiped while "250" stays.
        /// </summary>
        void EdtRelayActionTime2_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (edtRelayActionTime2.Text.ToInt() > 250)
                {
                    FuncLog.ToastShort(this, "0 - 250 사이의 값만 입력 가능합니다.");
                    edtRelayActionTime2.Text = "";
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }
        /// <summary>
        /// Caps the first action time field according to the purpose. The limit is 1000 when the
        /// purpose is SUPPLY and 250 otherwise, and the field is cleared with a toast when the
        /// limit is passed.
        /// </summary>
        void EdtRelayActionTime_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Const.eEnvironmentSensor eEnvironmentSensor = Const.eEnvironmentSensor.None;
                // With no purpose chosen, the sensor stays None, which leads to the 250 branch.
                if (mNodePurposeOfUse != null)
                    eEnvironmentSensor = (Const.eEnvironmentSensor)Enum.Parse(typeof(Const.eEnvironmentSensor), mNodePurposeOfUse.codeValue);

                // Example: with SUPPLY, "800" is kept and "1200" is cleared; with any other
                // purpose, "800" is cleared as well.
                if (eEnvironmentSensor == Const.eEnvironmentSensor.SUPPLY)
                {
                    if (edtRelayActionTime.Text.ToInt() > 1000)
                    {
                        FuncLog.ToastShort(this, "1 - 1000 사이의 값만 입력 가능합니다.");
                        edtRelayActionTime.Text = "";
                    }
                }
                else
                {
                    if(mNodeUnitType != null)
                    {
                        // The switch has only a default case, so every parsed unit type gets the
                        // 250 cap. A codeValue that is not an eUnitType name throws, and the check
                        // is skipped.
                        Const.eUnitType eUnitType = (Const.eUnitType)Enum.Parse(typeof(Const.eUnitType), mNodeUnitType.codeValue);
                        switch(eUnitType)
                        {
                            default:
                                if (edtRelayActionTime.Text.ToInt() > 250)
                                {
                                    FuncLog.ToastShort(this, "0 - 250 사이의 값만 입력 가능합니다.");
                                    edtRelayActionTime.Text = "";
                                }
                                break;
                        }
                    }
                    else if (edtRelayActionTime.Text.ToInt() > 250)
                    {
                        FuncLog.ToastShort(this, "0 - 250 사이의 값만 입력 가능합니다.");
                        edtRelayActionTime.Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }
        /// <summary>
        /// Stores the motor direction choice, copies its codeValue into BtnSettingNorth.Tag and
        /// shows a description for codes "0" and "1". Any other code leaves the previous
        /// description text.
        /// </summary>
        void CboMotorDirection_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                mNodeMotorDirection = (NodeCode)((Spinner)sender).SelectedItem;

                // This Tag is replaced when BtnSettingNorth_Click handles one of its three unit
                // types.
                BtnSettingNorth.Tag = mNodeMotorDirection.codeValue;
                if(mNodeMotorDirection.codeValue == "0")
                {
                    txtMotorDirectionDesc.Text = "수동 스위치로 동작이 된 경우에는 앱에서 명령 및 설정된 자동 동작이 작동하지 않습니다.";
                }
                else if(mNodeMotorDirection.codeValue == "1")
                {
                    txtMotorDirectionDesc.Text = "수동 스위치로 동작이 된 경우에도 앱에서 명령 및 설정된 자동 동작이 작동됩니다.";
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// Looks up the unit by mMacAddress and mUnitID, then writes the derived direction into
        /// BtnSettingNorth's Tag and label. Unit types outside the three cases leave the button
        /// unchanged, and a null lookup result ends in the logged catch.
        /// </summary>
        void BtnSettingNorth_Click(object sender, EventArgs e)
        {
            try
            {
                NodeUnit485 unit485 = PelteLin.REST.DMLUnit485.GetInformationUnitID(mMacAddress, mUnitID);
                int windDirection = 0;

                switch (unit485.eUnitType)
                {
                    case Const.eUnitType.WIND_DIRECTION:
                        // Integer division drops the remainder: a unitValue of 1000 gives 4, and
                        // any value from 0 to 224 gives 0.
                        windDirection = unit485.unitValue / 225;
                        BtnSettingNorth.Tag = windDirection;
                        BtnSettingNorth.Text = string.Format("북향설정 - {0}", FuncStateString.UnitWindDirection(unit485.unitTypeKey, unit485.unitValue, windDirection));
                        break;
                    case Const.eUnitType.TX_R4_16:
                        // These two types use unitValue unchanged, and each has its own
                        // FuncStateString formatter for the label.
                        windDirection = unit485.unitValue;
                        BtnSettingNorth.Tag = windDirection;
                        BtnSettingNorth.Text = string.Format("북향설정 - {0}", FuncStateString.UnitWindDirectionTX_R4_16(unit485.unitTypeKey, unit485.unitValue, windDirection));
                        break;
                    case Const.eUnitType.PR_3000_FXJT_N01:
                        windDirection = unit485.unitValue;
                        BtnSettingNorth.Tag = windDirection;
                        BtnSettingNorth.Text = string.Format("북향설정 - {0}", FuncStateString.UnitWindDirectionPR_3000_FXJT_N01(unit485.unitTypeKey, unit485.unitValue, windDirection));
                        break;
                }
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// Sends the selected IR code as a test and shows a success or failure toast based on
        /// CommandController's boolean result.
        /// </summary>
        void BtnIRTest_Click(object sender, EventArgs e)
        {
            try
            {
                NodeIRInfo nodeIRInfo = (NodeIRInfo)cboIRSignal.SelectedItem;

                // Location IN sends SEND_IR with 1 as the fourth argument. Any other location
                // sends SEND_485_IR with the selected 485 unit's unitAddress, so mNodeAddress must
                // be set there.
                if (mNodeUnitLocation.Key == Const.eUnitLocation.IN.ToString())
                {
                    if (DMLGateway.CommandController(mNodeGateway.mac_address, Const.eCMDPowerController.SEND_IR, nodeIRInfo.ir_code, 1, ""))
                    {
                        FuncLog.ToastShort(this, "IR 전송 완료");
                    }
                    else
                    {
                        FuncLog.ToastShort(this, "IR 전송 실패");
                    }
                }
                else
                {
                    if (DMLGateway.CommandController(mNodeGateway.mac_address, Const.eCMDPowerController.SEND_485_IR, nodeIRInfo.ir_code, mNodeAddress.unitAddress, ""))
                    {
                        FuncLog.ToastShort(this, "IR 전송 완료");
                    }
                    else
                    {
                        FuncLog.ToastShort(this, "IR 전송 실패");
                    }
                }
            }
            catch (Exception ex)
            {
                // A null signal, location, gateway or address ends here: it is logged and no toast
                // is shown.
                FuncLog.LogWrite(ex, null);
            }
        }

        /// <summary>
        /// Stores the chosen gateway relay; a null selection stores null.
        /// </summary>
        void CboUnitSeq_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                mNodeGatewayRelay = (NodeGatewayRelay)((Spinner)sender).SelectedItem;
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex, null);
            }
        }
    }
}
