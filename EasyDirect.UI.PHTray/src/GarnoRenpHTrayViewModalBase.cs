/*
 * Base view model for the tray. Building one makes the MainWindow assembly's folder the working
 * directory. It exposes the shared localization service and its resources for binding.
 */
namespace EasyDirect.UI.PHTray;

using System.IO;
using System.Reflection;

using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.CyreNia;
using EasyDirect.UI.CyreNia.Localization;

public class EasyDirectpHTrayViewModalBase
    : EasyDirectViewModelBase
{
    private readonly LocalizationService localizationService;

    public EasyDirectpHTrayViewModalBase()
    {
        var directory = Path.GetDirectoryName(Assembly.GetAssembly(typeof(MainWindow))
                                                      .Location);
        if (directory != null)
        {
            Directory.SetCurrentDirectory(directory);
        }
        localizationService = LocalizationService.Instance;
    }

    public LocalizedResources Resources
    {
        get
        {
            // Read through the service on every access, not cached here.
            return localizationService.Resources;
        }
    }

    public LocalizationService LocalizationService
    {
        get
        {
            return localizationService;
        }
    }
}
