/*
 * Manages port exceptions as rules of the Advanced Security firewall policy, which the base class
 * is asked to create elevated. The constructor opens the policy, the add and remove methods work
 * on its rule collection, and ReleaseFirewallExplicitly frees it. Directions turns the direction
 * option into native rule directions, and both adding and removing use it, so Both means one
 * inbound and one outbound rule.
 */
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

using NetFwTypeLib;

namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// ------------------------------------------------------------
    /// <summary>
    /// Port exceptions as rules of Windows Firewall with Advanced Security (INetFwPolicy2, Vista and
    /// later), opened with administrator rights.
    /// </summary>
    /// ------------------------------------------------------------
    public class WindowsFirewallAdvancedSecurity : WindowsFirewallBase
    {
        private INetFwPolicy2 firewallPolicy;

        /// <summary>
        /// Opens the firewall policy elevated.
        /// </summary>
        public WindowsFirewallAdvancedSecurity() : base(true)
        {
            this.firewallPolicy = Call(() => CreateComObjectFromCOClass<NetFwPolicy2Class>());
        }

        /// <summary>
        /// Releases the firewall policy.
        /// </summary>
        public override void ReleaseFirewallExplicitly()
        {
            if (this.firewallPolicy != null && Marshal.IsComObject(this.firewallPolicy))
            {
                ReleaseComObject(this.firewallPolicy);
            }
            // Cleared even when the field did not hold a COM object, so a second call finds null
            // and does nothing.
            this.firewallPolicy = null;
        }

        /// <summary>
        /// Adds an incoming port rule.
        /// </summary>
        public override void AddPortException(bool enabled, string name, int port, IPProtocol protocol)
        {
            AddPortException(enabled, name, port, protocol, FirewallPortExceptionDirection.Incoming);
        }

        /// <summary>
        /// Adds an allowing port rule for the direction (Both gives one rule per direction).
        /// </summary>
        public override void AddPortException(bool connAuthenticate, string fwPortExcept, int fwPortNumber, IPProtocol fwProtocol,
                                              FirewallPortExceptionDirection fwPortExceptDir)
        {
            Call(() =>
            {
                // Both yields two rules with the same name, one inbound and one outbound; an
                // unknown direction yields none, so nothing is added.
                foreach (var direction in Directions(fwPortExceptDir))
                {
                    INetFwRule rule = CreateComObjectFromCOClass<NetFwRuleClass>();
                    rule.Name = fwPortExcept;
                    rule.Protocol = (int)fwProtocol;
                    // The port is stored as invariant text, e.g. 8080 becomes "8080";
                    // RemovePortException compares against this same text.
                    rule.LocalPorts = fwPortNumber.ToString(CultureInfo.InvariantCulture);
                    rule.Direction = direction;
                    rule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                    // The rule allows the traffic in every profile, not only the current one.
                    rule.Profiles = (int)NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_ALL;
                    // connAuthenticate only decides whether the new rule is enabled.
                    rule.Enabled = connAuthenticate;
                    this.firewallPolicy.Rules.Add(rule);
                }
                return fwPortExcept;
            });
        }

        /// <summary>
        /// Removes the rules of that name, port and protocol in the direction (Both: either direction).
        /// </summary>
        public override void RemovePortException(string name, int port, IPProtocol protocol, FirewallPortExceptionDirection direction)
        {
            Call(() =>
            {
                var directions = Directions(direction);
                var portText = port.ToString(CultureInfo.InvariantCulture);
                // The matches are copied into a list before any removal, so the rule collection is
                // not changed while it is being enumerated; e.g. name "X", port 80, TCP and Both
                // match the inbound and the outbound rule.
                var matching = this.firewallPolicy.Rules.Cast<INetFwRule>()
                    .Where(r => r.Name == name && r.LocalPorts == portText && r.Protocol == (int)protocol && directions.Contains(r.Direction))
                    .ToList();
                foreach (var rule in matching)
                {
                    this.firewallPolicy.Rules.Remove(rule.Name);
                }
                // The number of matched rules is the result of Call, which this method does not
                // use.
                return matching.Count;
            });
        }

        private static NET_FW_RULE_DIRECTION_[] Directions(FirewallPortExceptionDirection direction)
        {
            switch (direction)
            {
                case FirewallPortExceptionDirection.Incoming:
                    return new[] { NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN };
                case FirewallPortExceptionDirection.Outgoing:
                    return new[] { NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT };
                case FirewallPortExceptionDirection.Both:
                    return new[] { NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN, NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT };
                default:
                    // Any other value gives an empty array: Add creates no rule and Remove matches
                    // nothing.
                    return new NET_FW_RULE_DIRECTION_[0];
            }
        }
    }
}
