// Stand-in for the PRIRONOR.LabX.LicenseKey licence-key decoder. It decodes nothing: every code
// is 0 and no key is valid, so every key is rejected at the first check.
namespace PRIRONOR.LabX.LicenseKey
{
    public class LXLicenseKeyDecoder
    {
        public void SetKey(string key)
        {
        }

        public void SetConfigurationFilePath(string path)
        {
        }

        public int GetLicenseTypeCode()
        {
            return 0;
        }

        public int GetModuleInstrumentTypeCode()
        {
            return 0;
        }

        public int GetProductLevelCode()
        {
            return 0;
        }

        public int GetProductVersionTypeCode()
        {
            return 0;
        }

        public int GetVersionCode()
        {
            return 0;
        }

        public int GetProductCode()
        {
            return 0;
        }

        public bool IsValidKey()
        {
            return false;
        }
    }
}
