namespace evlalin.mobile.Droid {
	
	
	/// <summary>
	///  AAPT generates this class to provide access to all of the application resources.
	///Because this class is generated automatically, any changes made to it will be overridden without warning.
	///</summary>
	public partial class Resource {
		
		public partial class Style {

			// aapt resource value: 0x7f130000
			public const int MainTheme = 2131951616;

			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style() {
			}
		}
	}
}
