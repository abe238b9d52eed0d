using System.ComponentModel;

namespace EasyDirect.UI.Common.ViewModel
{
    /// <summary>
    /// This interface is applied to all ViewModels intended for use within a modal dialog window.
    /// It provides the dialog with a visibility state determined by the ViewModel.
    /// </summary>
    public interface IModalDialogViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// If this property is null, the modal dialog remains open. If it is a boolean, the modal dialog is closed.
        /// </summary>
        bool? DialogResult { get; }
    }
}
