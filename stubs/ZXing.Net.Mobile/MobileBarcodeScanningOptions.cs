// Stands in for ZXing.Mobile.MobileBarcodeScanningOptions, the scanner settings; the app passes
// none (null), so it has no members here.
namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
    }
}
