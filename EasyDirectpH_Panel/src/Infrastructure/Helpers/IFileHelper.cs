/*
 * Contract for clearing the read-only attribute on a given file.
 */
namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    public interface IFileHelper
    {
        void ClearReadOnlyFileAttribute(string fileDestination);
    }
}
