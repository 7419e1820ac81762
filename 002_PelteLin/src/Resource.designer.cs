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
		}

		public partial class Id
		{
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
			
			// aapt resource value: 0x7f0a5000
			public const int menuLeft = 2131382272;
			
			// aapt resource value: 0x7f0a5001
			public const int menuRight = 2131382273;
			
			// aapt resource value: 0x7f0a5002
			public const int txtTitle = 2131382274;
			
			// aapt resource value: 0x7f0a5003
			public const int swipeRefreshLayout = 2131382275;
			
			// aapt resource value: 0x7f0a5004
			public const int swManager = 2131382276;
			
			// aapt resource value: 0x7f0a5005
			public const int recyclerview = 2131382277;
			
			// aapt resource value: 0x7f0a5006
			public const int layCardViewSub1 = 2131382278;
			
			// aapt resource value: 0x7f0a5007
			public const int cardView = 2131382279;
			
			// aapt resource value: 0x7f0a5008
			public const int layCardView = 2131382280;
			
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
			
			// aapt resource value: 0x7f0a5014
			public const int laySort = 2131382292;
			
			// aapt resource value: 0x7f0a5015
			public const int cboUserID = 2131382293;
			
			// aapt resource value: 0x7f0a5016
			public const int cboGateway = 2131382294;
			
			// aapt resource value: 0x7f0a5017
			public const int recyclerView = 2131382295;
			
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
		}

		public partial class String
		{
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
