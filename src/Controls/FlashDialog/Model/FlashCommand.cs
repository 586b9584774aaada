using System;
using System.Windows.Input;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// Command list.
    /// </summary>
    public class FlashCommand : ICommand
    {
        /// <summary>
        /// Relay-style ICommand. execute runs on Execute, and the optional canExecute predicate
        /// decides CanExecute. A null predicate means the command is always enabled.
        /// </summary>
        private readonly Predicate<object> canExecute;
        private readonly Action<object> execute;

        /// <summary><see cref="FlashCommand(Action{object}, Predicate{object})"/>.</summary>
        public FlashCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlashCommand"/> class.
        /// Creates a new command that can always execute.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <param name="canExecute">The execution status logic.</param>
        /// <exception cref="ArgumentNullException">The execute is null.</exception>
        public FlashCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Only execute is required; canExecute may be null.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // WPF raises RequerySuggested on input and focus changes, so CanExecute is queried
            // again at those points. CommandManager holds these handlers only weakly.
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
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>Whether the command can execute.</returns>
        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute(parameter);
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // Execute does not consult canExecute itself.
            this.execute(parameter);
        }
    }
}
