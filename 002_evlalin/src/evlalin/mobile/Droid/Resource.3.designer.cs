#pragma warning disable 1591

namespace evlalin.mobile.Droid
{
	/// <summary>
	///  The class is automatically created by evlalin.mobile.Android.Resource.Designer <br />
	/// The main purpose of this class is allowing the designer to add project resources as well as <br />
	/// to override already existing resources <br />
	/// Please do not change the definitions manually <br />
	/// </summary>
	public partial class Resource
	{
		public partial class Styleable
		{
			private Styleable() {}
		}
		
		public partial class Xml
		{
			// aapt resource value: 0x7f0f0000
			public const int file_paths = 2131820544;
			
			// aapt resource value: 0x7f0f0001
			public const int image_share_filepaths = 2131820545;
			
			// aapt resource value: 0x7f0f0002
			public const int standalone_badge = 2131820546;
			
			// aapt resource value: 0x7f0f0003
			public const int standalone_badge_gravity_bottom_end = 2131820547;
			
			// aapt resource value: 0x7f0f0004
			public const int standalone_badge_gravity_bottom_start = 2131820548;
			
			// aapt resource value: 0x7f0f0005
			public const int standalone_badge_gravity_top_start = 2131820549;
			
			// aapt resource value: 0x7f0f0006
			public const int standalone_badge_offset = 2131820550;
			
			// aapt resource value: 0x7f0f0007
			public const int xamarin_essentials_fileprovider_file_paths = 2131820551;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {}
		}
	}
}
#pragma warning restore 1591
