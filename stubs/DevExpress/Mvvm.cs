// Stand-in for DevExpress.Mvvm's Messenger: delivers each sent message to every recipient
// registered for its type (or a base type of it), in registration order.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm
{
    public class Messenger
    {
        private readonly List<Registration> registrations = new List<Registration>();

        private readonly object sync = new object();

        public static Messenger Default { get; set; } = new Messenger();

        public void Register<TMessage>(object recipient, Action<TMessage> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            lock (this.sync)
            {
                // Keeps the recipient and action by strong reference. DevExpress's Messenger keeps
                // weak references by default, and for this overload it skips handlers registered
                // for a base type, which Send's assignability test here still calls.
                this.registrations.Add(new Registration(recipient, typeof(TMessage), message => action((TMessage)message)));
            }
        }

        public void Send<TMessage>(TMessage message)
        {
            Registration[] targets;
            lock (this.sync)
            {
                targets = this.registrations.Where(r => r.MessageType.IsAssignableFrom(typeof(TMessage))).ToArray();
            }

            foreach (var registration in targets)
            {
                registration.Action(message);
            }
        }

        public void Unregister(object recipient)
        {
            lock (this.sync)
            {
                this.registrations.RemoveAll(r => ReferenceEquals(r.Recipient, recipient));
            }
        }

        public void Unregister<TMessage>(object recipient)
        {
            lock (this.sync)
            {
                this.registrations.RemoveAll(r => ReferenceEquals(r.Recipient, recipient) && r.MessageType == typeof(TMessage));
            }
        }

        private sealed class Registration
        {
            public Registration(object recipient, Type messageType, Action<object> action)
            {
                this.Recipient = recipient;
                this.MessageType = messageType;
                this.Action = action;
            }

            public object Recipient { get; }

            public Type MessageType { get; }

            public Action<object> Action { get; }
        }
    }
}
