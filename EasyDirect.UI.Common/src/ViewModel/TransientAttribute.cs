using System;

namespace EasyDirect.UI.Common.ViewModel
{
    /// <summary>
    /// Marks a view model of which each user gets a new instance rather than the shared one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class TransientAttribute : Attribute
    {
    }
}
