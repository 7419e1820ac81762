#pragma warning disable 1591

namespace PelteLin {
	
	
	/// <summary>
	///  컴파일시 만들어지는 리소스들 정의
	/// </summary>
	public partial class Resource {
		
		public partial class Styleable {
			
			private Styleable() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f140000
			public const int image_share_filepaths = 2132017152;
			
			// aapt resource value: 0x7f140001
			public const int widget_action = 2132017153;
			
			// aapt resource value: 0x7f140002
			public const int xamarin_essentials_fileprovider_file_paths = 2132017154;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
