namespace EasyDirect.Common.FaultContracts
{
    using System;

    /// <summary>
    /// Common interface for all failures.
    /// </summary>
    public interface IFailure : IEquatable<IFailure>
    {
        /// <summary>
        /// Gets the component identifier.
        /// </summary>
        /// <value>The identifier.</value>
        string Identifier { get; }
    }
}
