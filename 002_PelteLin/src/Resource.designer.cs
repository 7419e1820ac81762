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

		}

		public partial class Layout
		{
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}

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

		}

		public partial class Menu
		{
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}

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
