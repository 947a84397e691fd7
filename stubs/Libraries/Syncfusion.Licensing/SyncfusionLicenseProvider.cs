// Stand-in for Syncfusion.Licensing, which NuGet does not serve here.
// No key is recorded as valid: registration accepts nothing and does nothing.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}
