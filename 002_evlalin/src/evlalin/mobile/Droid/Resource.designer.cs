// This file was automatically generated and should not be edited.

namespace evlalin.mobile.Droid
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
    public partial class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public partial class Drawable {

            // aapt resource value: 0x7f080000
            public const int ic_app = 2131230720;

            private Drawable() {
            }
        }

        public partial class Layout {

            // aapt resource value: 0x7f0c0000
            public const int Tabbar = 2131492864;

            // aapt resource value: 0x7f0c0001
            public const int Toolbar = 2131492865;

            private Layout() {
            }
        }
    }
}
