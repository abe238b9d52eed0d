/*
 * Exposes enum-keyed lookup tables from request kinds to read strings and WriteRequest objects.
 */
using System;
using System.Collections.Generic;

namespace EasyDirect.Framework.Core
{
    public interface IBuilder 
    {
        Dictionary<Enum, string> ReadRequestMap { get; }
        Dictionary<Enum, WriteRequest> WriteRequestMap { get; }
    }
}
