#pragma warning disable 1591

namespace PelteLin
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public partial class Drawable
		{
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Drawable()
			{
			}
			
			// aapt resource value: 0x7f085000
			public const int icon_left = 2131251200;
			
			// aapt resource value: 0x7f085001
			public const int ic_menu_plus_square = 2131251201;
			
			// aapt resource value: 0x7f085002
			public const int ic_scheduler = 2131251202;
			
			// aapt resource value: 0x7f085003
			public const int ic_watch = 2131251203;
			
			// aapt resource value: 0x7f085004
			public const int back_btn_s = 2131251204;
			
			// aapt resource value: 0x7f085005
			public const int tabMenu = 2131251205;
			// aapt resource value: 0x7f083001
			public const int ic_action_bar_close = 2131243009;
			
			// aapt resource value: 0x7f083002
			public const int ic_action_bar_add = 2131243010;
			
			// aapt resource value: 0x7f083003
			public const int btn_menu_left = 2131243011;
			
			// aapt resource value: 0x7f083004
			public const int btn_menu_right_modify = 2131243012;

			// aapt resource value: 0x7f082001
			public const int ic_baseline_arrow_back_ios_24 = 2131238913;
			// aapt resource value: 0x7f082002
			public const int ic_baseline_settings_24 = 2131238914;
			// aapt resource value: 0x7f082003
			public const int ic_baseline_delete_24 = 2131238915;
			// aapt resource value: 0x7f082004
			public const int btn_back = 2131238916;
			// aapt resource value: 0x7f082005
			public const int btn_menu = 2131238917;
			// aapt resource value: 0x7f082006
			public const int ic_baseline_more_vert_24 = 2131238918;
			// aapt resource value: 0x7f080100
			public const int sm_icon = 2131230976;

			// aapt resource value: 0x7f080101
			public const int pink_border_background = 2131230977;
			// aapt resource value: 0x7f081000
			public const int gear2 = 2131234816;

			// aapt resource value: 0x7f081001
			public const int arrow_clockwise = 2131234817;

			// aapt resource value: 0x7f081002
			public const int check = 2131234818;

			// aapt resource value: 0x7f081003
			public const int x_red = 2131234819;

			// aapt resource value: 0x7f081004
			public const int BT_cctv_l = 2131234820;

			// aapt resource value: 0x7f081005
			public const int BT_cctv_r = 2131234821;

			// aapt resource value: 0x7f081006
			public const int BT_cctv_t = 2131234822;

			// aapt resource value: 0x7f081007
			public const int BT_cctv_b = 2131234823;

			// aapt resource value: 0x7f081008
			public const int BT_cctv_z_i = 2131234824;

			// aapt resource value: 0x7f081009
			public const int BT_cctv_z_o = 2131234825;

			// aapt resource value: 0x7f08100a
			public const int BT_dash_bdock = 2131234826;

			// aapt resource value: 0x7f084000
			public const int ic_close_24dp = 2131247104;
			
			// aapt resource value: 0x7f084001
			public const int ic_save_24dp = 2131247105;
			
		}

		public partial class Id
		{
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}

			// aapt resource value: 0x7f0a2004
			public const int swipeRefreshLayout = 2131369988;
			// aapt resource value: 0x7f0a2005
			public const int txtTitle = 2131369989;
			// aapt resource value: 0x7f0a2006
			public const int iv_menu_left = 2131369990;
			// aapt resource value: 0x7f0a2007
			public const int btnMenuRight = 2131369991;
			// aapt resource value: 0x7f0a2008
			public const int recyclerView = 2131369992;
			// aapt resource value: 0x7f0a2009
			public const int btnModify = 2131369993;
			// aapt resource value: 0x7f0a200a
			public const int btnMemo = 2131369994;
			// aapt resource value: 0x7f0a200b
			public const int btnRemove = 2131369995;
			// aapt resource value: 0x7f0a200c
			public const int btnMultiRemove = 2131369996;
			// aapt resource value: 0x7f0a200d
			public const int btnFirmwareUpdate = 2131369997;
			// aapt resource value: 0x7f0a200e
			public const int btnChangeNetworkType = 2131369998;
			// aapt resource value: 0x7f0a200f
			public const int btnNetworkSSIDChange = 2131369999;
			// aapt resource value: 0x7f0a2010
			public const int btnReScanAP = 2131370000;
			// aapt resource value: 0x7f0a2011
			public const int btnControallerReboot = 2131370001;
			// aapt resource value: 0x7f0a2012
			public const int btnControallerReconnection = 2131370002;
			// aapt resource value: 0x7f0a2013
			public const int btnCheckCurrent = 2131370003;
			// aapt resource value: 0x7f0a2014
			public const int btnCheckCurrentRegistration = 2131370004;
			// aapt resource value: 0x7f0a2015
			public const int btnWifiConnectHistory = 2131370005;
			// aapt resource value: 0x7f0a2016
			public const int btnSalesRegistration = 2131370006;
			// aapt resource value: 0x7f0a2017
			public const int btnQRCodeRegistration = 2131370007;
			// aapt resource value: 0x7f0a2018
			public const int btnLogic = 2131370008;
			// aapt resource value: 0x7f0a2019
			public const int btnWifiOpenApiKey = 2131370009;
			// aapt resource value: 0x7f0a201a
			public const int btnSlaveSetting = 2131370010;
			// aapt resource value: 0x7f0a201b
			public const int menu_left = 2131370011;
			// aapt resource value: 0x7f0a201c
			public const int menu_right = 2131370012;
			// aapt resource value: 0x7f0a201d
			public const int cboGateway = 2131370013;
			// aapt resource value: 0x7f0a201e
			public const int progressBar1 = 2131370014;
			// aapt resource value: 0x7f0a201f
			public const int group_list = 2131370015;
			// aapt resource value: 0x7f0a2020
			public const int menu_event_connect = 2131370016;
			// aapt resource value: 0x7f0a2021
			public const int menu_event_update = 2131370017;
			// aapt resource value: 0x7f0a2022
			public const int txtGatewayName = 2131370018;
			// aapt resource value: 0x7f0a2023
			public const int txtGatewayInfo = 2131370019;
			// aapt resource value: 0x7f0a2024
			public const int chkGatewaySelect = 2131370020;
			// aapt resource value: 0x7f0a2025
			public const int imgGatewayMenu = 2131370021;
			// aapt resource value: 0x7f0a2026
			public const int layMac = 2131370022;
			// aapt resource value: 0x7f0a2028
			public const int btn_next = 2131370024;
			// aapt resource value: 0x7f0a2029
			public const int cboMac = 2131370025;
			// aapt resource value: 0x7f0a202a
			public const int txtControllerName = 2131370026;
			// aapt resource value: 0x7f0a202b
			public const int cboRMCT = 2131370027;
			// aapt resource value: 0x7f0a202c
			public const int cboRMCT_Wifi = 2131370028;
			// aapt resource value: 0x7f0a202d
			public const int pagerWizard = 2131370029;
			// aapt resource value: 0x7f0a1000
			public const int layMain = 2131365888;

			// aapt resource value: 0x7f0a1001
			public const int progressBar = 2131365889;

			// aapt resource value: 0x7f0a1002
			public const int layProgressBar = 2131365890;

			// aapt resource value: 0x7f0a1003
			public const int txtProgressBar = 2131365891;

			// aapt resource value: 0x7f0a1004
			public const int imageViewMenuLeft = 2131365892;

			// aapt resource value: 0x7f0a1005
			public const int imageViewMenuRight = 2131365893;

			// aapt resource value: 0x7f0a1006
			public const int btnRefresh = 2131365894;

			// aapt resource value: 0x7f0a1007
			public const int cboGroup = 2131365895;

			// aapt resource value: 0x7f0a1008
			public const int pagerMain = 2131365896;

			// aapt resource value: 0x7f0a1009
			public const int alertBtnClose = 2131365897;

			// aapt resource value: 0x7f0a100a
			public const int alertCheckConfirm = 2131365898;

			// aapt resource value: 0x7f0a100b
			public const int alertTitle = 2131365899;

			// aapt resource value: 0x7f0a100c
			public const int alertWebView = 2131365900;

			// aapt resource value: 0x7f0a100d
			public const int btnZxingSupport = 2131365901;

			// aapt resource value: 0x7f0a100e
			public const int cardView = 2131365902;

			// aapt resource value: 0x7f0a100f
			public const int layCardView = 2131365903;

			// aapt resource value: 0x7f0a1010
			public const int videoView_railway_onvif = 2131365904;

			// aapt resource value: 0x7f0a1011
			public const int txtCCTVTitle = 2131365905;

			// aapt resource value: 0x7f0a1012
			public const int imgActionDelete = 2131365906;

			// aapt resource value: 0x7f0a1013
			public const int textViewPage = 2131365907;

			// aapt resource value: 0x7f0a1014
			public const int buttonCameraLeft = 2131365908;

			// aapt resource value: 0x7f0a1015
			public const int buttonCameraRight = 2131365909;

			// aapt resource value: 0x7f0a1016
			public const int buttonCameraUp = 2131365910;

			// aapt resource value: 0x7f0a1017
			public const int buttonCameraDown = 2131365911;

			// aapt resource value: 0x7f0a1018
			public const int buttonCameraZoomIn = 2131365912;

			// aapt resource value: 0x7f0a1019
			public const int buttonCameraZoomOut = 2131365913;

			// aapt resource value: 0x7f0a101a
			public const int buttonCameraMinimize = 2131365914;

			// aapt resource value: 0x7f0a101b
			public const int txtUnitName = 2131365915;

			// aapt resource value: 0x7f0a101c
			public const int txtUnitValue = 2131365916;

			// aapt resource value: 0x7f0a101d
			public const int recyclerViewGroupUnit = 2131365917;

			// aapt resource value: 0x7f0a101e
			public const int recyclerViewGroupCCTV = 2131365918;

			// aapt resource value: 0x7f0a101f
			public const int popupmenu_item1 = 2131365919;

			// aapt resource value: 0x7f0a1020
			public const int popupmenu_item2 = 2131365920;

			// aapt resource value: 0x7f0a1021
			public const int popupmenu_item3 = 2131365921;

			// aapt resource value: 0x7f0a1022
			public const int popupmenu_item4 = 2131365922;

			// aapt resource value: 0x7f0a1023
			public const int popupmenu_item5 = 2131365923;

			// aapt resource value: 0x7f0a1024
			public const int popupmenu_item6 = 2131365924;

			// aapt resource value: 0x7f0a1025
			public const int popupmenu_item7 = 2131365925;

			// aapt resource value: 0x7f0a1026
			public const int popupmenu_item8 = 2131365926;

			// aapt resource value: 0x7f0a1027
			public const int popupmenu_left_item1 = 2131365927;

			// aapt resource value: 0x7f0a1028
			public const int popupmenu_left_item2 = 2131365928;

			// aapt resource value: 0x7f0a1029
			public const int popupmenu_left_item3 = 2131365929;

			// aapt resource value: 0x7f0a102a
			public const int popupmenu_left_item4 = 2131365930;

			// aapt resource value: 0x7f0a102b
			public const int popupmenu_left_item5 = 2131365931;

			// aapt resource value: 0x7f0a102c
			public const int popupmenu_left_item6 = 2131365932;

			// aapt resource value: 0x7f0a102d
			public const int popupmenu_left_item7 = 2131365933;

			// aapt resource value: 0x7f0a102e
			public const int popupmenu_left_item8 = 2131365934;

			// aapt resource value: 0x7f0a102f
			public const int popupmenu_left_item9 = 2131365935;

			// aapt resource value: 0x7f0a1030
			public const int popupmenu_left_item10 = 2131365936;

			// aapt resource value: 0x7f0a1031
			public const int popupmenu_left_item11 = 2131365937;

			// aapt resource value: 0x7f0a1032
			public const int popupmenu_left_item13 = 2131365938;

			// aapt resource value: 0x7f0a1033
			public const int popupmenu_left_item14 = 2131365939;

			// aapt resource value: 0x7f0a1034
			public const int popupmenu_left_item15 = 2131365940;

			// aapt resource value: 0x7f0a1035
			public const int popupmenu_left_item18 = 2131365941;

			// aapt resource value: 0x7f0a1036
			public const int popupmenu_left_item19 = 2131365942;

			// aapt resource value: 0x7f0a1037
			public const int popupmenu_left_item20 = 2131365943;

			// aapt resource value: 0x7f0a1038
			public const int popupmenu_left_item23 = 2131365944;

			// aapt resource value: 0x7f0a1039
			public const int popupmenu_left_item24 = 2131365945;

			// aapt resource value: 0x7f0a103a
			public const int popupmenu_left_item25 = 2131365946;

			// aapt resource value: 0x7f0a103b
			public const int popupmenu_left_item31 = 2131365947;

			// aapt resource value: 0x7f0a103c
			public const int popupmenu_left_item32 = 2131365948;

			// aapt resource value: 0x7f0a103d
			public const int popupmenu_left_item33 = 2131365949;

			// aapt resource value: 0x7f0a103e
			public const int popupmenu_left_item34 = 2131365950;

			// aapt resource value: 0x7f0a103f
			public const int popupmenu_left_item35 = 2131365951;

			// aapt resource value: 0x7f0a1040
			public const int popupmenu_left_item36 = 2131365952;

			// aapt resource value: 0x7f0a1041
			public const int popupmenu_left_item37 = 2131365953;

			// aapt resource value: 0x7f0a1042
			public const int popupmenu_left_item38 = 2131365954;

			// aapt resource value: 0x7f0a1043
			public const int popupmenu_left_item41 = 2131365955;

			// aapt resource value: 0x7f0a1044
			public const int popupmenu_left_item45 = 2131365956;

			// aapt resource value: 0x7f0a1045
			public const int popupmenu_left_item60 = 2131365957;

			
			
			// aapt resource value: 0x7f0a5004
			public const int swManager = 2131382276;
			
			// aapt resource value: 0x7f0a5005
			public const int recyclerview = 2131382277;
			
			// aapt resource value: 0x7f0a5006
			public const int layCardViewSub1 = 2131382278;
			
			// aapt resource value: 0x7f0a5009
			public const int imgTitleLeft = 2131382281;
			
			// aapt resource value: 0x7f0a500a
			public const int txtActionTime = 2131382282;
			
			// aapt resource value: 0x7f0a500b
			public const int txtDayOfWeek = 2131382283;
			
			// aapt resource value: 0x7f0a500c
			public const int imgActionMenu = 2131382284;
			
			// aapt resource value: 0x7f0a500d
			public const int action_excution = 2131382285;
			
			// aapt resource value: 0x7f0a500e
			public const int action_update = 2131382286;
			
			// aapt resource value: 0x7f0a500f
			public const int action_clone = 2131382287;
			
			// aapt resource value: 0x7f0a5010
			public const int action_delete = 2131382288;
			
			// aapt resource value: 0x7f0a5011
			public const int imgMenuLeft = 2131382289;
			
			// aapt resource value: 0x7f0a5012
			public const int imgMenuRight = 2131382290;
			
			// aapt resource value: 0x7f0a5013
			public const int btnSort = 2131382291;
			
			// aapt resource value: 0x7f0a5015
			public const int cboUserID = 2131382293;
			
			
			// aapt resource value: 0x7f0a5018
			public const int action_sort_addr_up = 2131382296;
			
			// aapt resource value: 0x7f0a5019
			public const int action_sort_addr_down = 2131382297;
			
			// aapt resource value: 0x7f0a501a
			public const int action_sort_name_up = 2131382298;
			
			// aapt resource value: 0x7f0a501b
			public const int action_sort_name_down = 2131382299;
			
			// aapt resource value: 0x7f0a501c
			public const int action_sort_latest_up = 2131382300;
			
			// aapt resource value: 0x7f0a501d
			public const int action_sort_latest_down = 2131382301;
			// aapt resource value: 0x7f0a3001
			public const int swipe_refresh_layout = 2131374081;
			
			// aapt resource value: 0x7f0a3003
			public const int menuLeft = 2131374083;
			
			// aapt resource value: 0x7f0a3004
			public const int menuRight = 2131374084;
			
			// aapt resource value: 0x7f0a3005
			public const int btnSortMenu = 2131374085;
			
			// aapt resource value: 0x7f0a3006
			public const int laySort = 2131374086;
			
			
			// aapt resource value: 0x7f0a3008
			public const int mRecyclerView = 2131374088;
			
			
			// aapt resource value: 0x7f0a300a
			public const int addr_asc = 2131374090;
			
			// aapt resource value: 0x7f0a300b
			public const int addr_desc = 2131374091;
			
			// aapt resource value: 0x7f0a300c
			public const int name_asc = 2131374092;
			
			// aapt resource value: 0x7f0a300d
			public const int name_desc = 2131374093;
			
			// aapt resource value: 0x7f0a300e
			public const int latest_asc = 2131374094;
			
			// aapt resource value: 0x7f0a300f
			public const int latest_desc = 2131374095;
			
			// aapt resource value: 0x7f0a3010
			public const int menu_update = 2131374096;
			
			// aapt resource value: 0x7f0a3011
			public const int menu_copy = 2131374097;
			
			// aapt resource value: 0x7f0a3012
			public const int menu_delete = 2131374098;
			
			// aapt resource value: 0x7f0a3013
			public const int menu_setting = 2131374099;
			
			// aapt resource value: 0x7f0a3014
			public const int txtUnitInfo = 2131374100;
			
			// aapt resource value: 0x7f0a3015
			public const int imgUnitMenu = 2131374101;
			
			// aapt resource value: 0x7f0a3016
			public const int MenuLeft = 2131374102;
			
			// aapt resource value: 0x7f0a3017
			public const int MenuRight = 2131374103;
			
			// aapt resource value: 0x7f0a3018
			public const int BtnApply = 2131374104;
			
			// aapt resource value: 0x7f0a3019
			public const int BtnIRTest = 2131374105;
			
			// aapt resource value: 0x7f0a301a
			public const int BtnSettingNorth = 2131374106;
			
			// aapt resource value: 0x7f0a301b
			public const int btnAddressPlus = 2131374107;
			
			// aapt resource value: 0x7f0a301c
			public const int btnAddressMinus = 2131374108;
			
			// aapt resource value: 0x7f0a301d
			public const int txtMotorDirectionDesc = 2131374109;
			
			// aapt resource value: 0x7f0a301f
			public const int txtRelayActionMethod = 2131374111;
			
			// aapt resource value: 0x7f0a3020
			public const int txtRelayActionMethodUnit = 2131374112;
			
			// aapt resource value: 0x7f0a3021
			public const int txtRelayActionMethod2 = 2131374113;
			
			// aapt resource value: 0x7f0a3022
			public const int txtRelayActionMethod2Unit = 2131374114;
			
			// aapt resource value: 0x7f0a3023
			public const int layGateway = 2131374115;
			
			// aapt resource value: 0x7f0a3024
			public const int layUnitLocation = 2131374116;
			
			// aapt resource value: 0x7f0a3025
			public const int layUnitType = 2131374117;
			
			// aapt resource value: 0x7f0a3026
			public const int lyUnitname = 2131374118;
			
			// aapt resource value: 0x7f0a3027
			public const int layUnitSeq = 2131374119;
			
			// aapt resource value: 0x7f0a3028
			public const int layPurposeOfUse = 2131374120;
			
			// aapt resource value: 0x7f0a3029
			public const int layAddress = 2131374121;
			
			// aapt resource value: 0x7f0a302a
			public const int layRequestAction = 2131374122;
			
			// aapt resource value: 0x7f0a302b
			public const int layMotorDirection = 2131374123;
			
			// aapt resource value: 0x7f0a302c
			public const int layMotorDirectionDesc = 2131374124;
			
			// aapt resource value: 0x7f0a302d
			public const int laySettingNorth = 2131374125;
			
			// aapt resource value: 0x7f0a302e
			public const int layRelayType = 2131374126;
			
			// aapt resource value: 0x7f0a302f
			public const int layRelayAction = 2131374127;
			
			// aapt resource value: 0x7f0a3030
			public const int layUnitStateDesc = 2131374128;
			
			// aapt resource value: 0x7f0a3031
			public const int layRelayRefMac = 2131374129;
			
			// aapt resource value: 0x7f0a3032
			public const int layRelayRefMac2 = 2131374130;
			
			// aapt resource value: 0x7f0a3033
			public const int layRelayActionMethod = 2131374131;
			
			// aapt resource value: 0x7f0a3034
			public const int layRelayActionMethod2 = 2131374132;
			
			// aapt resource value: 0x7f0a3035
			public const int layDataMin = 2131374133;
			
			// aapt resource value: 0x7f0a3036
			public const int layDataMax = 2131374134;
			
			// aapt resource value: 0x7f0a3037
			public const int layArithmeticOperation = 2131374135;
			
			// aapt resource value: 0x7f0a3038
			public const int layUnitFND = 2131374136;
			
			// aapt resource value: 0x7f0a3039
			public const int layIRProduct = 2131374137;
			
			// aapt resource value: 0x7f0a303a
			public const int layIRMaker = 2131374138;
			
			// aapt resource value: 0x7f0a303b
			public const int layIRRemocon = 2131374139;
			
			// aapt resource value: 0x7f0a303c
			public const int layUseConfirm = 2131374140;
			
			// aapt resource value: 0x7f0a303d
			public const int layIRTest = 2131374141;
			
			// aapt resource value: 0x7f0a303e
			public const int layIRSignal = 2131374142;
			
			// aapt resource value: 0x7f0a303f
			public const int layUseFadeIn = 2131374143;
			
			// aapt resource value: 0x7f0a3040
			public const int layDecimalPoint = 2131374144;
			
			// aapt resource value: 0x7f0a3041
			public const int cboUnitLocation = 2131374145;
			
			// aapt resource value: 0x7f0a3042
			public const int cboUnitType = 2131374146;
			
			// aapt resource value: 0x7f0a3043
			public const int cboUnitSeq = 2131374147;
			
			// aapt resource value: 0x7f0a3044
			public const int cboPurposeOfUse = 2131374148;
			
			// aapt resource value: 0x7f0a3045
			public const int cboAddress = 2131374149;
			
			// aapt resource value: 0x7f0a3046
			public const int cboRequestAction = 2131374150;
			
			// aapt resource value: 0x7f0a3047
			public const int cboMotorDirection = 2131374151;
			
			// aapt resource value: 0x7f0a3048
			public const int cboRelayType = 2131374152;
			
			// aapt resource value: 0x7f0a3049
			public const int cboRelayAction = 2131374153;
			
			// aapt resource value: 0x7f0a304a
			public const int cboRelayRefMac = 2131374154;
			
			// aapt resource value: 0x7f0a304b
			public const int cboUnitFND = 2131374155;
			
			// aapt resource value: 0x7f0a304c
			public const int cboArithmeticOperation = 2131374156;
			
			// aapt resource value: 0x7f0a304d
			public const int cboUnitStateDesc = 2131374157;
			
			// aapt resource value: 0x7f0a304e
			public const int cboIRProduct = 2131374158;
			
			// aapt resource value: 0x7f0a304f
			public const int cboIRMaker = 2131374159;
			
			// aapt resource value: 0x7f0a3050
			public const int cboIRRemocon = 2131374160;
			
			// aapt resource value: 0x7f0a3051
			public const int cboIRSignal = 2131374161;
			
			// aapt resource value: 0x7f0a3052
			public const int cboDecimalPoint = 2131374162;
			
			// aapt resource value: 0x7f0a3053
			public const int edtUnitName = 2131374163;
			
			// aapt resource value: 0x7f0a3054
			public const int edtRelayActionTime = 2131374164;
			
			// aapt resource value: 0x7f0a3055
			public const int edtRelayActionTime2 = 2131374165;
			
			// aapt resource value: 0x7f0a3056
			public const int edtArithmeticOperationValue = 2131374166;
			
			// aapt resource value: 0x7f0a3057
			public const int edtRefValue = 2131374167;
			
			// aapt resource value: 0x7f0a3058
			public const int edtDataMin = 2131374168;
			
			// aapt resource value: 0x7f0a3059
			public const int edtDataMax = 2131374169;
			
			// aapt resource value: 0x7f0a305a
			public const int swUseConfirm = 2131374170;
			
			// aapt resource value: 0x7f0a305b
			public const int swUseFadeIn = 2131374171;
			
			
			
			// aapt resource value: 0x7f0a4002
			public const int title = 2131378178;
			
			// aapt resource value: 0x7f0a4003
			public const int txt_action_name = 2131378179;
			
			// aapt resource value: 0x7f0a4004
			public const int edt_action_name = 2131378180;
			
			// aapt resource value: 0x7f0a4005
			public const int cbo_gateway = 2131378181;
			
			// aapt resource value: 0x7f0a4006
			public const int txt_control_target = 2131378182;
			
			// aapt resource value: 0x7f0a4007
			public const int timePicker_start_time = 2131378183;
			
			// aapt resource value: 0x7f0a4008
			public const int txt_fromto = 2131378184;
			
			// aapt resource value: 0x7f0a4009
			public const int timePicker_end_time = 2131378185;
			
			// aapt resource value: 0x7f0a400a
			public const int rgActionLimit = 2131378186;
			
			// aapt resource value: 0x7f0a400b
			public const int radAlways = 2131378187;
			
			// aapt resource value: 0x7f0a400c
			public const int radTimeInterval = 2131378188;
			
			// aapt resource value: 0x7f0a400d
			public const int radSpecificTime = 2131378189;
			
			// aapt resource value: 0x7f0a400e
			public const int toggleDayOfWeek = 2131378190;
			
			// aapt resource value: 0x7f0a400f
			public const int toggleWeek_0 = 2131378191;
			
			// aapt resource value: 0x7f0a4010
			public const int toggleWeek_1 = 2131378192;
			
			// aapt resource value: 0x7f0a4011
			public const int toggleWeek_2 = 2131378193;
			
			// aapt resource value: 0x7f0a4012
			public const int toggleWeek_3 = 2131378194;
			
			// aapt resource value: 0x7f0a4013
			public const int toggleWeek_4 = 2131378195;
			
			// aapt resource value: 0x7f0a4014
			public const int toggleWeek_5 = 2131378196;
			
			// aapt resource value: 0x7f0a4015
			public const int toggleWeek_6 = 2131378197;
			
			// aapt resource value: 0x7f0a4016
			public const int lay_dayofweek = 2131378198;
			
			// aapt resource value: 0x7f0a4017
			public const int lay_whentime = 2131378199;
			
			// aapt resource value: 0x7f0a4018
			public const int edt_cycle_minute = 2131378200;
			
			// aapt resource value: 0x7f0a4019
			public const int txt_cycle_minute = 2131378201;
			
			// aapt resource value: 0x7f0a401a
			public const int txt_cycle_comment = 2131378202;
			
			// aapt resource value: 0x7f0a401b
			public const int cbo_cycle_minute = 2131378203;
			
			// aapt resource value: 0x7f0a401c
			public const int lay_cycle_minute = 2131378204;
			
			// aapt resource value: 0x7f0a401d
			public const int layConditionDetail = 2131378205;
			
			// aapt resource value: 0x7f0a401e
			public const int lay_action = 2131378206;
			
			// aapt resource value: 0x7f0a401f
			public const int lay_unit_action = 2131378207;
			
			// aapt resource value: 0x7f0a4020
			public const int lay_unit_action_detail = 2131378208;
			
			// aapt resource value: 0x7f0a4021
			public const int lay_unit_action_detail_2 = 2131378209;
			
			// aapt resource value: 0x7f0a4022
			public const int lay_unit_action_detail_3 = 2131378210;
			
			// aapt resource value: 0x7f0a4023
			public const int lay_alarm = 2131378211;
			
			// aapt resource value: 0x7f0a4024
			public const int lay_alarm_target = 2131378212;
			
			// aapt resource value: 0x7f0a4025
			public const int lay_alarm_target2 = 2131378213;
			
			// aapt resource value: 0x7f0a4026
			public const int txt_alarm_target_comment = 2131378214;
			
			// aapt resource value: 0x7f0a4027
			public const int toggleIOT = 2131378215;
			
			// aapt resource value: 0x7f0a4028
			public const int toggleDelegage = 2131378216;
			
			// aapt resource value: 0x7f0a4029
			public const int toggleManager = 2131378217;
			
			// aapt resource value: 0x7f0a402a
			public const int toggleUser = 2131378218;
			
			// aapt resource value: 0x7f0a402b
			public const int lay_alarm_group = 2131378219;
			
			// aapt resource value: 0x7f0a402c
			public const int lay_alarm_group_cctv = 2131378220;
			
			// aapt resource value: 0x7f0a402d
			public const int lay_manager = 2131378221;
			
			// aapt resource value: 0x7f0a402e
			public const int lay_setup = 2131378222;
			
			// aapt resource value: 0x7f0a402f
			public const int cbo_unit_divison_condition = 2131378223;
			
			// aapt resource value: 0x7f0a4030
			public const int cbo_unit_condition = 2131378224;
			
			// aapt resource value: 0x7f0a4031
			public const int cbo_unit_condition_how = 2131378225;
			
			// aapt resource value: 0x7f0a4032
			public const int edt_unit_condition_how = 2131378226;
			
			// aapt resource value: 0x7f0a4033
			public const int txt_unit_condition_how_unit = 2131378227;
			
			// aapt resource value: 0x7f0a4034
			public const int cbo_inequality_sign = 2131378228;
			
			// aapt resource value: 0x7f0a4035
			public const int txt_inequality_sign = 2131378229;
			
			// aapt resource value: 0x7f0a4036
			public const int edt_keep_second = 2131378230;
			
			// aapt resource value: 0x7f0a4037
			public const int txt_keep_second = 2131378231;
			
			// aapt resource value: 0x7f0a4038
			public const int cbo_unit_action = 2131378232;
			
			// aapt resource value: 0x7f0a4039
			public const int cbo_unit_action_how = 2131378233;
			
			// aapt resource value: 0x7f0a403a
			public const int txt_unit_action_how = 2131378234;
			
			// aapt resource value: 0x7f0a403b
			public const int txt_unit_action_how_2 = 2131378235;
			
			// aapt resource value: 0x7f0a403c
			public const int txt_unit_action_how_comment = 2131378236;
			
			// aapt resource value: 0x7f0a403d
			public const int edt_unit_action_how_keep = 2131378237;
			
			// aapt resource value: 0x7f0a403e
			public const int edt_unit_action_how_keep_2 = 2131378238;
			
			// aapt resource value: 0x7f0a403f
			public const int cbo_alarm_group = 2131378239;
			
			// aapt resource value: 0x7f0a4040
			public const int cbo_alarm_group_cctv = 2131378240;
			
			// aapt resource value: 0x7f0a4041
			public const int sw_alarm_use = 2131378241;
			
			// aapt resource value: 0x7f0a4042
			public const int sw_manager = 2131378242;
			
			// aapt resource value: 0x7f0a4043
			public const int sw_setup = 2131378243;
			
			// aapt resource value: 0x7f0a4044
			public const int lay_siren = 2131378244;
			
			// aapt resource value: 0x7f0a4045
			public const int sw_siren_use = 2131378245;
			
			// aapt resource value: 0x7f0a4046
			public const int txt_action_limit = 2131378246;
			
			// aapt resource value: 0x7f0a4047
			public const int recyclerViewAction = 2131378247;
			
			// aapt resource value: 0x7f0a4048
			public const int txt_unit_name = 2131378248;
			
			// aapt resource value: 0x7f0a4049
			public const int cbo_unit_state = 2131378249;
			
		}

		public partial class Layout
		{
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
			
			// aapt resource value: 0x7f0d5000
			public const int sublayout_node_schedule = 2131578880;
			
			// aapt resource value: 0x7f0d5001
			public const int sublayout_node_schedule_item = 2131578881;
			
			// aapt resource value: 0x7f0d5002
			public const int action_configure = 2131578882;
			
			// aapt resource value: 0x7f0d5003
			public const int flex_widget = 2131578883;
			// aapt resource value: 0x7f0d3001
			public const int list_unit = 2131570689;
			
			// aapt resource value: 0x7f0d3002
			public const int aty_sub_unit_add = 2131570690;
			
			// aapt resource value: 0x7f0d3003
			public const int list_unit_item = 2131570691;

			// aapt resource value: 0x7f0d2001
			public const int sub_activity_gateway_terminal = 2131566593;
			// aapt resource value: 0x7f0d2002
			public const int layout_unit_list = 2131566594;
			// aapt resource value: 0x7f0d2003
			public const int list_gateway_item = 2131566595;
			// aapt resource value: 0x7f0d2004
			public const int pager_page_register_board = 2131566596;
			// aapt resource value: 0x7f0d2005
			public const int pager_page_register_board2 = 2131566597;
			// aapt resource value: 0x7f0d2006
			public const int sub_activity_gateway_wizard = 2131566598;
			// aapt resource value: 0x7f0d1000
			public const int Main = 2131562496;

			// aapt resource value: 0x7f0d1001
			public const int custom_popup = 2131562497;

			// aapt resource value: 0x7f0d1002
			public const int custom_alert_dialog = 2131562498;

			// aapt resource value: 0x7f0d1003
			public const int CustomOverlay = 2131562499;

			// aapt resource value: 0x7f0d1004
			public const int holderCCTVMix = 2131562500;

			// aapt resource value: 0x7f0d1005
			public const int holderGroupUnit = 2131562501;

			// aapt resource value: 0x7f0d1006
			public const int fragment_list_main_group = 2131562502;

			
			
			
			
			// aapt resource value: 0x7f0d4000
			public const int Mode_AutoAdd = 2131574784;
			
			// aapt resource value: 0x7f0d4001
			public const int Mode_AutoAdd2 = 2131574785;
			
			// aapt resource value: 0x7f0d4002
			public const int holderAutoModeAdd2Action = 2131574786;
			
		}

		public partial class Menu
		{
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}
			
			// aapt resource value: 0x7f0f5000
			public const int menu_schedule_node = 2131709952;
			
			// aapt resource value: 0x7f0f5001
			public const int sort = 2131709953;
			// aapt resource value: 0x7f0f3001
			public const int menu_list_sort = 2131701761;
			
			// aapt resource value: 0x7f0f3002
			public const int popup_setting = 2131701762;

			// aapt resource value: 0x7f0f2001
			public const int context_menu_gateway_list = 2131697665;
			// aapt resource value: 0x7f0f2002
			public const int menu_event_long = 2131697666;
			// aapt resource value: 0x7f0f1000
			public const int popupmenu = 2131693568;

			// aapt resource value: 0x7f0f1001
			public const int popupmenu2 = 2131693569;

			// aapt resource value: 0x7f0f1002
			public const int popupmenu_left = 2131693570;

			
			
		}

		public partial class String
		{
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}

			// aapt resource value: 0x7f130100
			public const int app_name = 2131951872;

			// aapt resource value: 0x7f130101
			public const int str_app_name = 2131951873;
		}
	}
}
#pragma warning restore 1591
