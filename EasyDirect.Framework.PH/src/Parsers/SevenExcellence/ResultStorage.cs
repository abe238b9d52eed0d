/*
 * Holds a group id, a runtime type and an untyped result object together.
 */
using System;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    class ResultStorage
    {
        internal string GroupId { get; set; }
        internal Type ObjectType { get; set; }
        internal object ResultMessageStorage { get; set; } 
    }
}
