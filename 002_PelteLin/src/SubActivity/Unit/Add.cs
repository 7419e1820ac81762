/*
 * Drives a screen for adding, updating, copying or deleting a control unit (a relay, motor, sensor
 * or IR remote entry). OnCreate sets the layout and posts Init to the main looper. Init finds the
 * existing unit that matches the intent extras, checks server time, binds views and handlers, and
 * fills spinners from code dictionaries and a fetched unit list. It then pre-selects values from
 * the found unit and locks controls according to the mode extra. The handlers share state through
 * fields such as mNodeUnit, the unit being edited, and mNodeUnitRef, the chosen reference unit.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using PelteLin.Common;
using PelteLin.Models;
using PelteLin.REST;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading.Tasks;
using static Android.Icu.Text.CaseMap;

namespace PelteLin.SubActivity.Unit
{
    [Activity(Label = "UnitAdd", ScreenOrientation = ScreenOrientation.Portrait)]
    public partial class Add : Activity
    {
        #region [VARIBLE]
        /// <summary>
        /// Public progress indicator; Init makes it visible just before the spinners are filled and
        /// checks it for null before touching it.
        /// </summary>
        public ProgressBar progressBar;
        /// <summary>
        /// Row containers, one per form field, grouped so that whole rows can be shown or hidden;
        /// for example, the reference-unit handler hides or shows layRelayRefMac2 depending on the
        /// chosen reference unit's type.
        /// </summary>
        private LinearLayout layGateway;
        private LinearLayout layUnitLocation;
        private LinearLayout layUnitType;
        private LinearLayout layUnitSeq;
        private LinearLayout layPurposeOfUse;
        private LinearLayout layAddress;
        private LinearLayout layRequestAction;
        private LinearLayout layMotorDirection;
        private LinearLayout layMotorDirectionDesc;
        /// <summary>
        /// Text view inside the motor-direction description row.
        /// </summary>
        private TextView txtMotorDirectionDesc;
        private LinearLayout laySettingNorth;
        private LinearLayout layRelayType;
        private LinearLayout layRelayAction;
        private LinearLayout layRelayActionMethod;
        private LinearLayout layRelayActionMethod2;
        private LinearLayout layDataMin;
        private LinearLayout layDataMax;
        private LinearLayout layArithmeticOperation;
        private LinearLayout layUnitFND;
        private LinearLayout layUnitStateDesc;
        private LinearLayout layRelayRefMac;
        private LinearLayout layRelayRefMac2;
        private LinearLayout layIRProduct;
        private LinearLayout layIRMaker;
        private LinearLayout layIRRemocon;
        private LinearLayout layUseConfirm;
        private LinearLayout layUnitName;
        private LinearLayout layIRTest;
        private LinearLayout layIRSignal;
        private LinearLayout layUseFadeIn;
        private LinearLayout layDecimalPoint;
        private TextView txtUnitName;
        /// <summary>
        /// Holds the unit name; Init pre-fills it from mNodeUnit and the delete mode disables and
        /// greys it.
        /// </summary>
        private EditText edtUnitName;
        private Spinner cboGateway;
        private Spinner cboUnitLocation;
        private Spinner cboUnitType;
        private Spinner cboUnitSeq;
        private Spinner cboPurposeOfUse;
        /// <summary>
        /// Address selector; the plus and minus buttons step its selection with wraparound, and the
        /// update and delete modes disable it and hide those buttons.
        /// </summary>
        private Spinner cboAddress;
        private Spinner cboRequestAction;
        private Spinner cboRelayType;
        private Spinner cboMotorDirection;
        private Spinner cboRelayAction;
        private Spinner cboInverterAction;
        private TextView txtRelayActionMethod;
        private TextView txtRelayActionMethodUnit;
        /// <summary>
        /// Relay action time inputs; each has a TextChanged handler attached in Init.
        /// </summary>
        private EditText edtRelayActionTime;
        private TextView txtRelayActionMethod2;
        private TextView txtRelayActionMethod2Unit;
        private EditText edtRelayActionTime2;
        /// <summary>
        /// Lists the candidate reference units built from the fetched unit list; its selection
        /// drives mNodeUnitRef and edtRefValue.
        /// </summary>
        private Spinner cboRelayRefMac;
        private Spinner cboUnitFND;
        private Spinner cboArithmeticOperation;
        private Spinner cboUnitStateDesc;
        private EditText edtArithmeticOperationValue;
        private Spinner cboIRProduct;
        private Spinner cboIRMaker;
        private Spinner cboIRRemocon;
        private Spinner cboIRSignal;
        /// <summary>
        /// Switches pre-set in Init to confirm on and fade-in off, then overwritten from an
        /// existing unit when one is found.
        /// </summary>
        private Switch swUseConfirm;
        private Switch swUseFadeIn;
        private EditText edtDataMin;
        private EditText edtDataMax;
        private Spinner cboDecimalPoint;
        /// <summary>
        /// Receives the reference value that CboRelayRefMac_ItemSelected chooses from the selected
        /// reference unit's type.
        /// </summary>
        private EditText edtRefValue;
        private Button BtnSettingNorth;
        private Button BtnIRTest;
        private Button btnAddressPlus;
        private Button btnAddressMinus;
        private ImageView MenuLeft;
        private ImageView MenuRight;
        /// <summary>
        /// Apply button; the delete mode changes its caption to the delete label.
        /// </summary>
        private Button BtnApply;
        private TextView txtTitle;
        #endregion

        #region [OVERRIDE METHOD]
        /// <summary>
        /// Sets the content view, then defers all view binding to Init so that it runs after
        /// OnCreate returns; exceptions here are only logged.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            try
            {
                // Looked up before SetContentView runs; Init checks this field for null before
                // using it.
                progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);

                SetContentView(Resource.Layout.aty_sub_unit_add);

                // Posting through a Handler on the main looper keeps Init, which touches views, on
                // the UI thread, and the 200 ms delay lets the activity finish creation first.
                Handler mHandler = new Handler(Looper.MainLooper);
                Action mAction = () => { Init(); };
                mHandler.PostDelayed(mAction, 200);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
        #endregion

        #region Click Method
        #region [GET LIST METHOD]
        /// <summary>
        /// async void, so every exception must be caught inside; the outer catch logs anything
        /// thrown after the extras are read, including failures while awaiting network calls.
        /// </summary>
        private async void Init()
        {
            try
            {
                // The inner try isolates reading the extras: if it throws, the stack trace is
                // printed and Init continues with whatever fields were already set.
                try
                {
                    mMacAddress = Intent.Extras.GetString("mac_address");
                    mUnitID = Intent.Extras.GetString("unit_id");
                    mUnitFunc = Intent.Extras.GetString("func");
                    mUnitRegAddr = Intent.Extras.GetString("reg_addr");
                    mUnitType = Intent.Extras.GetString("unit_type");
                    mMode = Intent.Extras.GetString("mode");
                    mIRCode = Intent.Extras.GetString("ir_code");

                    // When func and reg_addr are non-empty and ir_code is not an empty string, the
                    // match also requires function, start address and IR code converted with
                    // ExternalMethod.ToInt. For example, func "3", reg_addr "10" and ir_code "0"
                    // require function 3, req_start_address 10 and ir_code 0. Otherwise only MAC
                    // address, unit type and unit id are compared.
                    if (mUnitFunc != null && mUnitRegAddr != null && mUnitFunc != string.Empty && mUnitRegAddr != string.Empty && mIRCode != string.Empty)
                    {
                        mNodeUnit = BeanFactory.Current.registerListUnit.Find(n => n.mac_address == mMacAddress && n.unit_type == mUnitType && n.unit_id == mUnitID && n.function == ExternalMethod.ToInt(mUnitFunc) && n.req_start_address == ExternalMethod.ToInt(mUnitRegAddr) && n.ir_code == ExternalMethod.ToInt(mIRCode));
                    }
                    else
                    {
                        // The looser match is used for units that carry no function or register
                        // address in the intent.
                        mNodeUnit = BeanFactory.Current.registerListUnit.Find(n => n.mac_address == mMacAddress && n.unit_type == mUnitType && n.unit_id == mUnitID);
                    }
                }
                catch(Exception e)
                {
                    Console.WriteLine(e.StackTrace);
                }

                //1. 서버 시간 가져오기
                Task<bool> taskGetDateTime = FuncNetwork.isGetDateTimeAsync();
                // The server time must be fetched first; on failure an alert is shown and Init
                // returns before any view is bound or handler attached, so the form stays inert.
                bool resultGetDateTime = await taskGetDateTime;
                if(!resultGetDateTime)
                {
                    FuncLog.Alert(this, "ICT서버와 통신이 원활하지 않습니다. 잠시 후 다시 시도해 주세요.");
                    return;
                }
                #region [INITIALIZE]
                MenuLeft = FindViewById<ImageView>(Resource.Id.MenuLeft);
                MenuRight = FindViewById<ImageView>(Resource.Id.MenuRight);
                BtnApply = FindViewById<Button>(Resource.Id.BtnApply);
                BtnIRTest = FindViewById<Button>(Resource.Id.BtnIRTest);
                BtnSettingNorth = FindViewById<Button>(Resource.Id.BtnSettingNorth);
                btnAddressPlus = FindViewById<Button>(Resource.Id.btnAddressPlus);
                btnAddressMinus = FindViewById<Button>(Resource.Id.btnAddressMinus);
                txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);

                // Temporary title; the mode section below sets the final one.
                txtTitle.Text = "제어 장치 추가";

                MenuLeft.SetBackgroundResource(Resource.Drawable.btn_menu_left);
                MenuRight.SetBackgroundResource(Resource.Drawable.btn_menu_right_modify);

                // Click handlers are attached here once, since Init is posted only once from
                // OnCreate.
                MenuLeft.Click += BtnMenuLeft_Click;
                BtnApply.Click += BtnApply_Click;
                BtnIRTest.Click += BtnIRTest_Click;
                BtnSettingNorth.Click += BtnSettingNorth_Click;
                btnAddressPlus.Click += BtnAddressPlus_Click;
                btnAddressMinus.Click += BtnAddressMinus_Click;

                layGateway = FindViewById<LinearLayout>(Resource.Id.layGateway);
                layUnitLocation = FindViewById<LinearLayout>(Resource.Id.layUnitLocation);
                layUnitType = FindViewById<LinearLayout>(Resource.Id.layUnitType);
                layUnitName = FindViewById<LinearLayout>(Resource.Id.lyUnitname);
                layUnitSeq = FindViewById<LinearLayout>(Resource.Id.layUnitSeq);
                layPurposeOfUse = FindViewById<LinearLayout>(Resource.Id.layPurposeOfUse);
                layAddress = FindViewById<LinearLayout>(Resource.Id.layAddress);
                layRequestAction = FindViewById<LinearLayout>(Resource.Id.layRequestAction);
                layMotorDirection = FindViewById<LinearLayout>(Resource.Id.layMotorDirection);
                layMotorDirectionDesc = FindViewById<LinearLayout>(Resource.Id.layMotorDirectionDesc);
                txtMotorDirectionDesc = FindViewById<TextView>(Resource.Id.txtMotorDirectionDesc);
                laySettingNorth = FindViewById<LinearLayout>(Resource.Id.laySettingNorth);
                layRelayType = FindViewById<LinearLayout>(Resource.Id.layRelayType);
                layRelayAction = FindViewById<LinearLayout>(Resource.Id.layRelayAction);
                layUnitStateDesc = FindViewById<LinearLayout>(Resource.Id.layUnitStateDesc);
                layRelayRefMac = FindViewById<LinearLayout>(Resource.Id.layRelayRefMac);
                layRelayRefMac2 = FindViewById<LinearLayout>(Resource.Id.layRelayRefMac2);
                layRelayActionMethod = FindViewById<LinearLayout>(Resource.Id.layRelayActionMethod);
                layRelayActionMethod2 = FindViewById<LinearLayout>(Resource.Id.layRelayActionMethod2);
                layDataMin = FindViewById<LinearLayout>(Resource.Id.layDataMin);
                layDataMax = FindViewById<LinearLayout>(Resource.Id.layDataMax);
                layArithmeticOperation = FindViewById<LinearLayout>(Resource.Id.layArithmeticOperation);
                layUnitFND = FindViewById<LinearLayout>(Resource.Id.layUnitFND);
                layIRProduct = FindViewById<LinearLayout>(Resource.Id.layIRProduct);
                layIRMaker = FindViewById<LinearLayout>(Resource.Id.layIRMaker);
                layIRRemocon = FindViewById<LinearLayout>(Resource.Id.layIRRemocon);
                layUseConfirm = FindViewById<LinearLayout>(Resource.Id.layUseConfirm);
                layIRTest = FindViewById<LinearLayout>(Resource.Id.layIRTest);
                layIRSignal = FindViewById<LinearLayout>(Resource.Id.layIRSignal);
                layUseFadeIn = FindViewById<LinearLayout>(Resource.Id.layUseFadeIn);
                layDecimalPoint = FindViewById<LinearLayout>(Resource.Id.layDecimalPoint);

                cboGateway = FindViewById<Spinner>(Resource.Id.cboGateway);
                cboUnitLocation = FindViewById<Spinner>(Resource.Id.cboUnitLocation);
                cboUnitType = FindViewById<Spinner>(Resource.Id.cboUnitType);
                cboUnitSeq = FindViewById<Spinner>(Resource.Id.cboUnitSeq);
                cboPurposeOfUse = FindViewById<Spinner>(Resource.Id.cboPurposeOfUse);
                cboAddress = FindViewById<Spinner>(Resource.Id.cboAddress);
                cboRequestAction = FindViewById<Spinner>(Resource.Id.cboRequestAction);
                cboMotorDirection = FindViewById<Spinner>(Resource.Id.cboMotorDirection);
                cboRelayType = FindViewById<Spinner>(Resource.Id.cboRelayType);
                cboRelayAction = FindViewById<Spinner>(Resource.Id.cboRelayAction);
                cboRelayRefMac = FindViewById<Spinner>(Resource.Id.cboRelayRefMac);
                cboUnitFND = FindViewById<Spinner>(Resource.Id.cboUnitFND);
                cboArithmeticOperation = FindViewById<Spinner>(Resource.Id.cboArithmeticOperation);
                cboUnitStateDesc = FindViewById<Spinner>(Resource.Id.cboUnitStateDesc);
                cboIRProduct = FindViewById<Spinner>(Resource.Id.cboIRProduct);
                cboIRMaker = FindViewById<Spinner>(Resource.Id.cboIRMaker);
                cboIRRemocon = FindViewById<Spinner>(Resource.Id.cboIRRemocon);
                cboIRSignal = FindViewById<Spinner>(Resource.Id.cboIRSignal);
                cboDecimalPoint = FindViewById<Spinner>(Resource.Id.cboDecimalPoint);
                BtnSettingNorth = FindViewById<Button>(Resource.Id.BtnSettingNorth);
                BtnIRTest = FindViewById<Button>(Resource.Id.BtnIRTest);

                txtUnitName = FindViewById<TextView>(Resource.Id.txtUnitName);
                edtUnitName = FindViewById<EditText>(Resource.Id.edtUnitName);
                // Tapping the name label has its own handler, separate from editing the name box.
                txtUnitName.Click += TxtUnitName_Click;
                txtRelayActionMethod = FindViewById<TextView>(Resource.Id.txtRelayActionMethod);
                txtRelayActionMethodUnit = FindViewById<TextView>(Resource.Id.txtRelayActionMethodUnit);
                edtRelayActionTime = FindViewById<EditText>(Resource.Id.edtRelayActionTime);
                edtRelayActionTime.TextChanged += EdtRelayActionTime_TextChanged;
                txtRelayActionMethod2 = FindViewById<TextView>(Resource.Id.txtRelayActionMethod2);
                txtRelayActionMethod2Unit = FindViewById<TextView>(Resource.Id.txtRelayActionMethod2Unit);
                edtRelayActionTime2 = FindViewById<EditText>(Resource.Id.edtRelayActionTime2);
                edtRelayActionTime2.TextChanged += EdtRelayActionTime2_TextChanged;
                edtArithmeticOperationValue = FindViewById<EditText>(Resource.Id.edtArithmeticOperationValue);
                edtRefValue = FindViewById<EditText>(Resource.Id.edtRefValue);
                edtDataMin = FindViewById<EditText>(Resource.Id.edtDataMin);
                edtDataMax = FindViewById<EditText>(Resource.Id.edtDataMax);
                swUseConfirm = FindViewById<Switch>(Resource.Id.swUseConfirm);
                // Defaults for a new unit; the existing-unit block below replaces both values from
                // mNodeUnit.
                swUseConfirm.Checked = true;
                swUseFadeIn = FindViewById<Switch>(Resource.Id.swUseFadeIn);
                swUseFadeIn.Checked = false;
                #endregion

                #region [EVENT HANDLER]
                // Selection handlers are attached before the adapters are filled, so filling the
                // spinners and the SetSelection calls below can raise them, for instance setting
                // mNodeUnitRef and edtRefValue for the initially selected reference unit.
                cboGateway.ItemSelected += CboGateway_ItemSelected;
                cboUnitLocation.ItemSelected += CboUnitLocation_ItemSelected;
                cboUnitType.ItemSelected += CboUnitType_ItemSelected;
                cboRequestAction.ItemSelected += CboRequestAction_ItemSelected;
                cboAddress.ItemSelected += CboAddress_ItemSelected;
                cboUnitSeq.ItemSelected += CboUnitSeq_ItemSelected;
                cboPurposeOfUse.ItemSelected += CboPurposeOfUse_ItemSelected;
                cboMotorDirection.ItemSelected += CboMotorDirection_ItemSelected;
                cboRelayAction.ItemSelected += CboRelayAction_ItemSelected;
                cboRelayRefMac.ItemSelected += CboRelayRefMac_ItemSelected;
                cboIRProduct.ItemSelected += CboIRProduct_ItemSelected;
                cboIRMaker.ItemSelected += CboIRMaker_ItemSelected;
                cboIRRemocon.ItemSelected += CboIRRemocon_ItemSelected;
                cboIRSignal.ItemSelected += CboIRSignal_ItemSelected;
                #endregion

                // Shown before the slower list loading begins; it is not hidden in this method.
                if (progressBar != null)
                {
                    progressBar.Visibility = ViewStates.Visible;
                }
                #region [INITIALIZE SPINNER ELEMENTS]
                // The gateway spinner is filled with mMacAddress passed in, alongside a false
                // flag.
                FuncControl.SpinnerGatewayList(ref cboGateway, this, false, mMacAddress);

                // 구동부 위치 표시 코드 스피너
                List<NodeCode> listUnitStateDesc = FuncDictionary.InfoCodeList(Const.eCodeType.UNIT_STATE_DESC, false);
                // Each code spinner gets its items from FuncDictionary for one code type and is
                // bound through SpinnerCode with the same flag and empty-string arguments, left
                // aligned.
                FuncControl.SpinnerCode(listUnitStateDesc, ref cboUnitStateDesc, this, true, string.Empty, string.Empty, Const.eAlignH.Left);

                // 릴레이 동작 코드 스피너
                List<NodeCode> listRelayAction = FuncDictionary.InfoCodeList(Const.eCodeType.RELAY_ACTION, false);
                FuncControl.SpinnerCode(listRelayAction, ref cboRelayAction, this, true, string.Empty, string.Empty, Const.eAlignH.Left);

                // 장치 용도 코드 스피너
                List<NodeCode> listPurposeOfUse = FuncDictionary.InfoCodeList(Const.eCodeType.ENVIRONMENT_SENSOR, false);
                FuncControl.SpinnerCode(listPurposeOfUse, ref cboPurposeOfUse, this, true, string.Empty, string.Empty, Const.eAlignH.Left);

                // 모터 정방향, 역방향 코드 스피너
                List<NodeCode> listMotorDirection = FuncDictionary.InfoCodeList(Const.eCodeType.MOTOR_CONTROL, false);
                FuncControl.SpinnerCode(listMotorDirection, ref cboMotorDirection, this, true, string.Empty, string.Empty, Const.eAlignH.Left);

                // 릴레이 종류 스피너
                FuncControl.SpinnerRelayType(ref cboRelayType, this, Const.eRelayType.NO.ToString());

                // 참조장치 스피너
                List<NodeUnit> listAllUnit = new List<NodeUnit>();
                // Task.Run with an async lambda yields the unit list itself when awaited, so
                // listAllUnit receives the fetched list and not a nested task.
                var taskGetAllUnit = Task.Run(() => {
                    return DMLGroup.GetViewListUnit2Async("", "", "", "", false);
                });

                listAllUnit = await taskGetAllUnit;

                // GetRefMac reduces all units to reference candidates, and the spinner is bound
                // with initial index 0.
                List<NodeUnit> listRefMacUnit = FuncNodeUnit.GetRefMac(listAllUnit);
                FuncControl.Spinner<NodeUnit>.ListValue(listRefMacUnit, ref cboRelayRefMac, this, 0, Const.eAlignH.Left);
                #endregion
                #region [INITIALIZE EDITBOX ELEMENTS]
                // Pre-filling happens only when a matching unit was found; a new unit keeps the
                // defaults set above.
                if (mNodeUnit != null)
                {
                    edtUnitName.Text = mNodeUnit.unit_name;
                    swUseConfirm.Checked = mNodeUnit.isUseConfirm;
                    swUseFadeIn.Checked = mNodeUnit.isUseFadeIn;

                    // 릴레이 동작
                    for (int i = 0; i < cboUnitStateDesc.Adapter.Count; i++)
                    {
                        if (((NodeCode)cboUnitStateDesc.Adapter.GetItem(i)).Key == mNodeUnit.relayStateKey)
                        {
                            cboUnitStateDesc.SetSelection(i);
                            break;
                        }
                    }

                    // 참조장치
                    for (int i = 0; i < cboRelayRefMac.Adapter.Count; i++)
                    {
                        NodeUnit node = (NodeUnit)cboRelayRefMac.Adapter.GetItem(i);
                        if (node.mac_address == mNodeUnit.ref_mac_address && node.iUnit_id == mNodeUnit.ref_info_address && node.function == mNodeUnit.ref_info_function && node.req_start_address == mNodeUnit.ref_info_start_address)
                        {
                            cboRelayRefMac.SetSelection(i);
                            break;
                        }
                    }
                }
                #endregion 
                #region [ MODE ]
                // A missing mNodeUnit forces the add title and leaves every control enabled, even
                // when the mode extra says UPDATE or DELETE.
                if (mMode == Const.eMode.ADD.ToString() || mNodeUnit == null)
                {
                    txtTitle.Text = "제어장치 추가";
                }
                else if (mMode == Const.eMode.UPDATE.ToString())
                {
                    txtTitle.Text = "제어장치 수정";

                    // Update locks the fields that identify the unit (gateway, location, type,
                    // sequence, purpose, address, request action and IR selectors) but leaves the
                    // name, switches and relay settings editable.
                    cboGateway.Enabled = false;
                    cboUnitLocation.Enabled = false;
                    cboUnitType.Enabled = false;
                    cboUnitSeq.Enabled = false;
                    cboPurposeOfUse.Enabled = false;
                    cboAddress.Enabled = false;
                    btnAddressPlus.Visibility = ViewStates.Gone;
                    btnAddressMinus.Visibility = ViewStates.Gone;
                    cboRequestAction.Enabled = false;
                    cboIRProduct.Enabled = false;
                    cboIRMaker.Enabled = false;
                    cboIRRemocon.Enabled = false;
                    cboIRSignal.Enabled = false;
                }
                else if (mMode == Const.eMode.COPY.ToString())
                {
                    txtTitle.Text = "제어장치 추가";
                }
                else if (mMode == Const.eMode.DELETE.ToString())
                {
                    // Delete disables the relay and identity fields together with the name,
                    // switches, action time and data range, and hides the IR test row, so the form
                    // only displays what will be removed.
                    txtTitle.Text = "제어장치 삭제";
                    BtnApply.Text = "삭제";

                    cboGateway.Enabled = false;
                    cboUnitLocation.Enabled = false;
                    cboUnitType.Enabled = false;
                    cboUnitSeq.Enabled = false;
                    cboPurposeOfUse.Enabled = false;
                    cboAddress.Enabled = false;
                    btnAddressPlus.Visibility = ViewStates.Gone;
                    btnAddressMinus.Visibility = ViewStates.Gone;
                    cboRequestAction.Enabled = false;
                    cboRelayType.Enabled = false;
                    cboRelayAction.Enabled = false;
                    cboUnitStateDesc.Enabled = false;
                    
                    cboIRProduct.Enabled = false;
                    cboIRMaker.Enabled = false;
                    cboIRRemocon.Enabled = false;
                    cboIRSignal.Enabled = false;
                    layIRTest.Visibility = ViewStates.Gone;
                    
                    edtUnitName.Enabled = false;
                    swUseConfirm.Enabled = false;
                    swUseFadeIn.Enabled = false;
                    edtRelayActionTime.Enabled = false;
                    edtDataMax.Enabled = false;
                    edtDataMin.Enabled = false;

                    // Disabling alone does not grey edit text here, so these edit boxes are
                    // coloured light grey by hand to look inactive.
                    edtDataMax.SetTextColor(Color.ParseColor("#CCCCCC"));
                    edtDataMin.SetTextColor(Color.ParseColor("#CCCCCC"));
                    edtUnitName.SetTextColor(Color.ParseColor("#CCCCCC"));
                    edtRelayActionTime.SetTextColor(Color.ParseColor("#CCCCCC"));
                }
                #endregion
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }


        #endregion
        #endregion

        #region [EVENT HANDLER]
        /// <summary>
        /// Steps the address selection back by one and wraps from the first entry to the last: with
        /// 5 entries, index 3 becomes 2, and index 0 becomes 4.
        /// </summary>
        private void BtnAddressMinus_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedItemId is cast to int and used as the list index.
                int iSelectedPosition = (int)cboAddress.SelectedItemId;
                int iCount = cboAddress.Adapter.Count;

                if(iSelectedPosition <= 0)
                {
                    iSelectedPosition = iCount - 1;
                }
                else
                {
                    iSelectedPosition -= 1;
                }

                cboAddress.SetSelection(iSelectedPosition);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
        /// <summary>
        /// Steps the address selection forward by one and wraps from the last entry to the first:
        /// with 5 entries, index 2 becomes 3, and index 4 becomes 0.
        /// </summary>
        private void BtnAddressPlus_Click(object sender, EventArgs e)
        {
            try
            {
                int iSelectedPosition = (int)cboAddress.SelectedItemId;
                int iCount = cboAddress.Adapter.Count;

                if (iSelectedPosition >= (iCount - 1))
                {
                    iSelectedPosition = 0;
                }
                else
                {
                    iSelectedPosition += 1;
                }

                cboAddress.SetSelection(iSelectedPosition);
            }
            catch (Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
        /// <summary>
        /// Stores the chosen reference unit in mNodeUnitRef and writes a default reference value
        /// into edtRefValue according to its unit type.
        /// </summary>
        private void CboRelayRefMac_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // The second reference row is hidden first and shown again only in the default
                // branch, so switching to a known type hides it.
                layRelayRefMac2.Visibility = ViewStates.Gone;
                // If no item is selected, the cast yields null and reading eUnitType throws; the
                // catch below only logs it.
                mNodeUnitRef = (NodeUnit)cboRelayRefMac.SelectedItem;
                double dRefVal = 0;

                if(mNodeUnit != null)
                {
                    // The saved ref_value is converted through GetRefValueDivide for the new
                    // reference unit only when editing an existing unit; for a new unit dRefVal
                    // stays 0.
                    dRefVal = FuncNodeUnit.GetRefValueDivide(mNodeUnit.ref_value, mNodeUnitRef);
                }

                switch (mNodeUnitRef.eUnitType)
                {
                    case Const.eUnitType.NONE:
                        edtRefValue.Text = "0";
                        break;
                    // For relay, simple relay, RM_5C2, IR remote and LSLV_G100 reference units the
                    // reference value is fixed at 1.
                    case Const.eUnitType.RELAY:
                    case Const.eUnitType.RELAY_SIMPLE:
                    case Const.eUnitType.RM_5C2:
                    case Const.eUnitType.IR_REMOCON:
                    case Const.eUnitType.LSLV_G100:
                        edtRefValue.Text = "1";
                        break;
                    case Const.eUnitType.ENVIRONMENT_SENSOR_TEMPERATURE:
                    case Const.eUnitType.ENVIRONMENT_SENSOR_HUMIDITY:
                    case Const.eUnitType.ENVIRONMENT_SENSOR_COMPLEX:
                        // Sensors read from start address 0 get the derived value; any other start
                        // address gets 1. For example, a temperature sensor at address 0 with no
                        // existing unit shows "0", because dRefVal is 0.
                        edtRefValue.Text = mNodeUnitRef.req_start_address == 0 ? dRefVal.ToString() : "1";
                        break;
                    default:
                        // For other types, a new unit starts at 0 and an existing unit shows its
                        // derived value; the extra reference row is shown in both cases.
                        if(mNodeUnit == null)
                        {
                            edtRefValue.Text = "0";
                        }
                        else
                        {
                            edtRefValue.Text = dRefVal.ToString();
                        }
                            

                        layRelayRefMac2.Visibility = ViewStates.Visible;
                        break;
                }
            }catch(Exception ex)
            {
                FuncLog.LogWrite(ex);
            }
        }
        #endregion
    }
}
