/*
 * Named HRESULT values 0 and 1 for checking COM call results.
 */
namespace EasyDirectpH_Common.FirewallServiceControl
{
    public static class ConstantsHResults
    {
        public const int SOK = 0;
        public const int SFALSE = 1;
    }
}
