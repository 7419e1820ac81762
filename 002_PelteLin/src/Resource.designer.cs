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
			
			// aapt resource value: 0x7f0a4000
			public const int menu_left = 2131378176;
			
			// aapt resource value: 0x7f0a4001
			public const int menu_right = 2131378177;
			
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
