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
		}

		public partial class Id
		{
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}

			// aapt resource value: 0x7f0a2001
			public const int layProgressBar = 2131369985;
			// aapt resource value: 0x7f0a2002
			public const int progressBar = 2131369986;
			// aapt resource value: 0x7f0a2003
			public const int txtProgressBar = 2131369987;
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
			// aapt resource value: 0x7f0a2027
			public const int btnRefresh = 2131370023;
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
		}

		public partial class Layout
		{
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}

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
		}

		public partial class Menu
		{
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}

			// aapt resource value: 0x7f0f2001
			public const int context_menu_gateway_list = 2131697665;
			// aapt resource value: 0x7f0f2002
			public const int menu_event_long = 2131697666;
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
