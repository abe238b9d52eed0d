using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;

namespace EasyDirect.UI.Common.Helper
{
    /// <summary>
    /// Implements <see cref="ObservableRecipient"/> for all view models. 
    /// </summary>
    public class ViewModelBase : ObservableRecipient
    {
        public ViewModelBase()
        {
        }

        /// <summary>
        /// Gets or sets the instance of the <see cref="IDispatcherHelper"/>
        /// </summary>
        public IDispatcherHelper DispatcherHelperInstance
        {
            get
            {
                // Resolved from the container on each access.
                return Ioc.Default.GetService<IDispatcherHelper>();
            }
        }
    }
}
