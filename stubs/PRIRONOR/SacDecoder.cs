// Stand-in for the PRIRONOR.SWF.Licensing activation-key decoder. It decodes nothing: every
// product field is 0, the hardware id is empty and no key is valid.
namespace PRIRONOR.SWF.Licensing
{
    public class SacDecoder
    {
        public SacDecoder(string key)
        {
        }

        public int ProductEdition => 0;

        public int ProductVersion => 0;

        public int ProductLevel => 0;

        public int ProductId => 0;

        public string HardwareId => string.Empty;

        public bool IsValid => false;
    }
}
