// Stand-in for Syncfusion's licence registration: no key is taken as valid.
namespace Syncfusion.Licensing;

public static class SyncfusionLicenseProvider
{
    public static void RegisterLicense(string licenseKey) { }
}
