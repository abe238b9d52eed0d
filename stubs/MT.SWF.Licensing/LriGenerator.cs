// Stand-in for the MT.SWF.Licensing licence-request-key generator. It keeps nothing it is given
// and makes no key: GenerateLri always returns an empty string.
namespace MT.SWF.Licensing
{
    public class LriGenerator
    {
        public void SetHardwareId(string hardwareId)
        {
        }

        public void SetProductEdition(int edition)
        {
        }

        public void SetProductVersion(int version)
        {
        }

        public void SetProductLevel(int level)
        {
        }

        public void SetProductId(int productId)
        {
        }

        public string GenerateLri()
        {
            return string.Empty;
        }
    }
}
