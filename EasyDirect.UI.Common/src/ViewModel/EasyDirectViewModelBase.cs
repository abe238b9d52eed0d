using System;
using System.Linq.Expressions;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.UI.Common.EventArguments;
using EasyDirect.UI.Common.Helper;

namespace EasyDirect.UI.Common.ViewModel
{
    /// <summary>
    ///     The base class of all view models that are to be used in the Main User Interface.
    /// </summary>
    public class EasyDirectViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Counts nested IsBusy = true calls, so the busy state only clears once every caller has
        /// set IsBusy back to false.
        /// </summary>
        private int busyCount;
        private bool isbusy;
        private string busyMessage;

        /// <summary>
        /// Fires when the busy state is changed
        /// </summary>
        public event EventHandler<BusyStateChangedEventArgs> BusyStateChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDirectViewModelBase"/> class.
        /// </summary>
        public EasyDirectViewModelBase()
        {
            busyCount = 0;
        }

        /// <summary>
        /// Gets the messenger instance.
        /// </summary>
        /// <value>The messenger instance.</value>
        public IMessenger MessengerInstance
        {
            get
            {
                return Messenger;
            }
        }

        /// <summary>
        /// Gets the logger instance.
        /// </summary>
        /// <value>The logger instance.</value>
        public ILoggerFacade Logger
        {
            get
            {
                // Resolved from the container on every access, not cached.
                return Ioc.Default.GetService<ILoggerFacade>();
            }
        }

        /// <summary>
        ///     Called when [property changed].
        /// </summary>
        /// <typeparam name="TObject">The type of the object.</typeparam>
        /// <param name="exp">The expression.</param>
        public void OnPropertyChanged<TObject>(Expression<Func<TObject, object>> exp)
        {
            ContractChecks.Requires<EasyDirectFatalException>(exp != null, "exp is null");

            string propertyName = string.Empty;
            // A lambda returning a value-type property is wrapped in a Convert node (a
            // UnaryExpression) to reach the object return type, so the member sits one level
            // deeper.
            var unaryExpr = exp.Body as UnaryExpression;

            if (unaryExpr != null)
            {
                var memberExpr = unaryExpr.Operand as MemberExpression;

                if (memberExpr != null)
                {
                    propertyName = memberExpr.Member.Name;
                }
            }
            else
            {
                var memberExpr = exp.Body as MemberExpression;
                if (memberExpr != null)
                {
                    propertyName = memberExpr.Member.Name;
                }
            }

            // When neither form matches, the name stays empty and the change is raised with an
            // empty property name.
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        ///     Called when [property changed], for a property named as () =&gt; Property.
        /// </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="exp">The expression.</param>
        public void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> exp)
        {
            ContractChecks.Requires<EasyDirectFatalException>(exp != null, "exp is null");

            var memberExpr = exp.Body as MemberExpression;
            OnPropertyChanged(memberExpr != null ? memberExpr.Member.Name : string.Empty);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is busy.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is busy; otherwise, <c>false</c>.
        /// </value>
        public bool IsBusy
        {
            get
            {
                return isbusy;
            }

            set
            {
                // Each true adds one to the count even if already busy; e.g. two sets of true need
                // two sets of false before isbusy turns false.
                if (value)
                {
                    isbusy = true;
                    busyCount += 1;
                }
                else
                {
                    // Guards the counter against going below zero when false is set more often
                    // than true.
                    if (busyCount > 0)
                    {
                        busyCount -= 1;
                    }

                    if (busyCount <= 0)
                    {
                        isbusy = false;
                    }
                }

                // Notification and event fire on every set, including a false that leaves the
                // instance still busy, so handlers must read the current state rather than assume
                // it flipped.
                OnPropertyChanged("IsBusy");
                OnBusyStateChanged();

                if (BusyStateChanged != null)
                {
                    BusyStateChanged.Invoke(this, new BusyStateChangedEventArgs(isbusy));
                }
            }
        }

        /// <summary>
        /// Gets or sets the busy message.
        /// </summary>
        /// <value>The busy message.</value>
        public string BusyMessage
        {
            get
            {
                return busyMessage;
            }

            set
            {
                busyMessage = value;
                OnPropertyChanged("BusyMessage");
            }
        }

        /// <summary>
        /// Called when [busy state changed].
        /// </summary>
        protected virtual void OnBusyStateChanged()
        {
        }
    }
}
