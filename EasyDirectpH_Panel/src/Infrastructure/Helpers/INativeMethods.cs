/*
 * Contract exposing one read-only flag, IsWindows64.
 */
namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    public interface INativeMethods
    {
        bool IsWindows64 { get; }
    }
}
