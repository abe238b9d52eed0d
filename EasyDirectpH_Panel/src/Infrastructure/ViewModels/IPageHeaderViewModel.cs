/*
 * Contract for a view model holding read-write page header text.
 */
namespace EasyDirectpH_Panel.Infrastructure.ViewModels
{
    public interface IPageHeaderViewModel
    {
        string PageHeaderText { get; set; }
    }
}
