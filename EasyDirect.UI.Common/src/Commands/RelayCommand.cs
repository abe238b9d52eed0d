using System;
using System.Windows.Input;

namespace EasyDirect.UI.Common.Commands
{
    /// <summary>
    /// Class represents the relay command to be used by the views to take actions
    /// </summary>
    /// <typeparam name="T">Type of the parameter to be send in case of 
    /// .net binding</typeparam>
    public class RelayCommand<T> : ICommand
    {
        /// <summary>
        /// Holds the can Execute Function
        /// </summary>
        private readonly Predicate<T> canExecute;

        /// <summary>
        /// Holds the execute Function
        /// </summary>
        private readonly Action<T> execute;

        /// <summary>
        /// Sets the can execute changed event of the ICommand Command members
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Forwards to CommandManager, so WPF re-queries CanExecute on its own input
                // events; there is no manual raise method.
                CommandManager.RequerySuggested += value;
            }

            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand{T}"/> class.
        /// </summary>
        /// <param name="execute">The execute function to be called</param>
        public RelayCommand(Action<T> execute) : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand{T}"/> class.
        /// </summary>
        /// <param name="execute">The execute function to be called</param>
        /// <param name="canExecute">The execution conditional function to be called 
        ///  to determine whether it can be executed or not</param>
        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            // Execute may be null; the command then does nothing when invoked.
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Determines whether this instance can execute with the specific parameter
        /// </summary>
        /// <param name="parameter">Parameter to be send for the execution</param>
        /// <returns>
        /// true if the command can execute with the given parameter, else, false
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // With no predicate, every parameter, including null, is allowed.
            if (canExecute == null)
            {
                // there is no canExecute Action
                return true;
            }

            object value = parameter;
            // Bound values often arrive as another type, such as a string; an IConvertible
            // parameter is converted to T first, e.g. "5" becomes 5 for an int command.
            if (parameter != null && parameter.GetType() != typeof(T) && parameter is IConvertible)
            {
                value = Convert.ChangeType(parameter, typeof(T), null);
            }

            // A null parameter for a value-type T is replaced by default(T), because unboxing null
            // to a value type would throw.
            if (parameter == null && typeof(T).IsValueType)
            {
                return this.CanExecute(default(T));
            }

            return canExecute((T)value);
        }

        /// <summary>
        /// Executes the specific function defined earlier.
        /// </summary>
        /// <param name="parameter">Parameter to be send for the execution</param>
        public void Execute(object parameter)
        {
            object value = parameter;
            // Converted the same way as in CanExecute, so both see the same value.
            if (parameter != null && parameter.GetType() != typeof(T) && parameter is IConvertible)
            {
                value = Convert.ChangeType(parameter, typeof(T), null);
            }

            if (CanExecute(value))
            {
                // only ok to execute if we can execute.
                if (execute != null)
                {
                    if (value != null)
                    {
                        this.execute((T)value);
                    }
                    else
                    {
                        // A null parameter is passed to a value-type action as default(T), e.g. 0
                        // for int.
                        if (typeof(T).IsValueType)
                        {
                            this.execute(default(T));
                        }
                        else
                        {
                            this.execute((T)value);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Relay command without a parameter, for commands whose view model decides on its own state
    /// whether they can run.
    /// </summary>
    public class RelayCommand : ICommand
    {
        /// <summary>
        /// Holds the can Execute Function
        /// </summary>
        private readonly Func<bool> canExecute;

        /// <summary>
        /// Holds the execute Function
        /// </summary>
        private readonly Action execute;

        /// <summary>
        /// Sets the can execute changed event of the ICommand Command members
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }

            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="execute">The execute function to be called</param>
        public RelayCommand(Action execute) : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="execute">The execute function to be called</param>
        /// <param name="canExecute">The function that tells whether the command can run</param>
        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Determines whether this instance can execute; the parameter is not used.
        /// </summary>
        /// <param name="parameter">Not used</param>
        /// <returns>true if the command can execute, else, false</returns>
        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute();
        }

        /// <summary>
        /// Executes the command when it can execute.
        /// </summary>
        /// <param name="parameter">Not used</param>
        public void Execute(object parameter)
        {
            if (CanExecute(parameter) && execute != null)
            {
                execute();
            }
        }

        /// <summary>
        /// Makes WPF query CanExecute of the commands again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
