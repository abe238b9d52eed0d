namespace EasyDirect.Framework.PH.Parsers
{
    #region References

    using System;

    #endregion

    /// <summary>
    /// One step of a line-parser state machine. A node reads one printout line into the parsed
    /// data and returns the node that expects the next line; a line it does not accept stops the
    /// chain with an EmptyNode.
    /// </summary>
    internal abstract class BaseNode
    {
        /// <summary>
        /// Gets the selector that picks the next node once this node has accepted its line. It is
        /// evaluated only then, so it may look at what the line filled in.
        /// </summary>
        protected Func<BaseNode> NextNodeSelector { get; private set; }

        /// <summary>
        /// Sets the selector of the node that follows this one.
        /// </summary>
        /// <param name="nextNodeSelector">Returns the next node or decides between several.</param>
        internal void SetNextNode(Func<BaseNode> nextNodeSelector)
        {
            this.NextNodeSelector = nextNodeSelector;
        }

        /// <summary>
        /// Reads one received line into the parsed data.
        /// </summary>
        /// <param name="receivedResult">One line received from the instrument.</param>
        /// <param name="parsedData">Collects the values of the record being parsed.</param>
        /// <returns>The node for the next line.</returns>
        internal abstract BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData);
    }
}
