/*
 * Exception for Windows Firewall failures. WindowsFirewallBase.Call wraps each COMException and
 * UnauthorizedAccessException into it and keeps the original as the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace EasyDirectpH_Common.FirewallServiceControl
{
	/// ------------------------------------------------------------
	/// <summary>
	/// Exception raised for Windows Firewall operations.
	/// </summary>
	/// ------------------------------------------------------------
	[Serializable]
	public class WindowsFirewallException : Exception 
    { 
        public WindowsFirewallException() { } 
 
        public WindowsFirewallException(string message) : base(message) { } 
 
        public WindowsFirewallException(string message, Exception inner) : base(message, inner) { } 
 
        /// <summary>
        /// With [Serializable], this lets the exception be rebuilt from serialized data.
        /// </summary>
        protected WindowsFirewallException(SerializationInfo info, StreamingContext context)
            : base(info, context) { } 
        }
}
