// Stand-in for the Windows Firewall COM types (NetFwTypeLib, hnetcfg.dll): a plain in-memory firewall. All
// policy objects of a process share one rule list; the Windows XP API (INetFwMgr: globally open ports and
// authorized applications) and the Vista API (INetFwPolicy2.Rules) are two views of that list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NetFwTypeLib
{
    public enum NET_FW_RULE_DIRECTION_ { NET_FW_RULE_DIR_IN = 1, NET_FW_RULE_DIR_OUT = 2, NET_FW_RULE_DIR_MAX = 3 }

    public enum NET_FW_ACTION_ { NET_FW_ACTION_BLOCK = 0, NET_FW_ACTION_ALLOW = 1, NET_FW_ACTION_MAX = 2 }

    public enum NET_FW_IP_PROTOCOL_ { NET_FW_IP_PROTOCOL_TCP = 6, NET_FW_IP_PROTOCOL_UDP = 17, NET_FW_IP_PROTOCOL_ANY = 256 }

    public enum NET_FW_PROFILE_TYPE_ { NET_FW_PROFILE_DOMAIN = 0, NET_FW_PROFILE_STANDARD = 1, NET_FW_PROFILE_CURRENT = 2, NET_FW_PROFILE_TYPE_MAX = 3 }

    [Flags]
    public enum NET_FW_PROFILE_TYPE2_ { NET_FW_PROFILE2_DOMAIN = 1, NET_FW_PROFILE2_PRIVATE = 2, NET_FW_PROFILE2_PUBLIC = 4, NET_FW_PROFILE2_ALL = 0x7FFFFFFF }

    public interface INetFwRule
    {
        string Name { get; set; }
        string ApplicationName { get; set; }
        int Protocol { get; set; }
        string LocalPorts { get; set; }
        NET_FW_RULE_DIRECTION_ Direction { get; set; }
        NET_FW_ACTION_ Action { get; set; }
        bool Enabled { get; set; }
        int Profiles { get; set; }
    }

    public class NetFwRuleClass : INetFwRule
    {
        public string Name { get; set; }
        public string ApplicationName { get; set; }
        public int Protocol { get; set; } = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_ANY;
        public string LocalPorts { get; set; }
        public NET_FW_RULE_DIRECTION_ Direction { get; set; } = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
        public NET_FW_ACTION_ Action { get; set; } = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
        public bool Enabled { get; set; }
        public int Profiles { get; set; } = (int)NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_ALL;
    }

    public interface INetFwRules : IEnumerable
    {
        int Count { get; }
        void Add(INetFwRule rule);
        /// <summary>Removes the first rule of that name (as the firewall does); nothing when there is none.</summary>
        void Remove(string name);
    }

    public interface INetFwPolicy2
    {
        INetFwRules Rules { get; }
    }

    /// <summary>The rule list shared by every policy object of the process.</summary>
    internal sealed class FirewallRules : INetFwRules
    {
        internal static readonly FirewallRules Instance = new FirewallRules();
        private readonly List<INetFwRule> rules = new List<INetFwRule>();

        public int Count { get { lock (rules) return rules.Count; } }

        public void Add(INetFwRule rule)
        {
            if (rule == null || string.IsNullOrEmpty(rule.Name)) throw new ArgumentException("A rule needs a name.");
            // Any caller may add a rule here. Windows refuses to add a firewall rule for a process
            // without administrator rights, and .NET surfaces that as UnauthorizedAccessException.
            lock (rules) rules.Add(rule);
        }

        public void Remove(string name)
        {
            lock (rules)
            {
                var rule = rules.FirstOrDefault(r => r.Name == name);
                if (rule != null) rules.Remove(rule);
            }
        }

        internal void RemoveWhere(Func<INetFwRule, bool> match)
        {
            lock (rules) rules.RemoveAll(r => match(r));
        }

        public IEnumerator GetEnumerator()
        {
            lock (rules) return rules.ToList().GetEnumerator();
        }
    }

    public class NetFwPolicy2Class : INetFwPolicy2
    {
        public INetFwRules Rules => FirewallRules.Instance;
    }

    public interface INetFwOpenPort
    {
        string Name { get; set; }
        int Port { get; set; }
        NET_FW_IP_PROTOCOL_ Protocol { get; set; }
        bool Enabled { get; set; }
    }

    public class NetFwOpenPortClass : INetFwOpenPort
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public NET_FW_IP_PROTOCOL_ Protocol { get; set; } = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
        public bool Enabled { get; set; } = true;
    }

    public interface INetFwOpenPorts
    {
        void Add(INetFwOpenPort port);
        void Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol);
    }

    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }
        string ProcessImageFileName { get; set; }
        bool Enabled { get; set; }
    }

    public class NetFwAuthorizedApplicationClass : INetFwAuthorizedApplication
    {
        public string Name { get; set; }
        public string ProcessImageFileName { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public interface INetFwAuthorizedApplications
    {
        void Add(INetFwAuthorizedApplication app);
    }

    public interface INetFwProfile
    {
        INetFwOpenPorts GloballyOpenPorts { get; }
        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
        INetFwProfile GetProfileByType(NET_FW_PROFILE_TYPE_ profileType);
    }

    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    public class NetFwMgrClass : INetFwMgr
    {
        public INetFwPolicy LocalPolicy => new Policy();

        private sealed class Policy : INetFwPolicy
        {
            public INetFwProfile CurrentProfile => new Profile();
            /// <summary>
            /// Ignores profileType, as CurrentProfile does, so every profile writes the one shared
            /// list. Windows keeps the open ports and authorized applications of the domain and
            /// standard profiles apart.
            /// </summary>
            public INetFwProfile GetProfileByType(NET_FW_PROFILE_TYPE_ profileType) => new Profile();
        }

        private sealed class Profile : INetFwProfile, INetFwOpenPorts, INetFwAuthorizedApplications
        {
            public INetFwOpenPorts GloballyOpenPorts => this;
            public INetFwAuthorizedApplications AuthorizedApplications => this;

            void INetFwOpenPorts.Add(INetFwOpenPort port)
            {
                FirewallRules.Instance.Add(new NetFwRuleClass
                {
                    Name = port.Name, Protocol = (int)port.Protocol, LocalPorts = port.Port.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    Enabled = port.Enabled, Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN,
                });
            }

            void INetFwOpenPorts.Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol)
            {
                var port = portNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
                FirewallRules.Instance.RemoveWhere(r => r.ApplicationName == null && r.LocalPorts == port && r.Protocol == (int)ipProtocol);
            }

            void INetFwAuthorizedApplications.Add(INetFwAuthorizedApplication app)
            {
                FirewallRules.Instance.Add(new NetFwRuleClass { Name = app.Name, ApplicationName = app.ProcessImageFileName, Enabled = app.Enabled });
            }
        }
    }
}
