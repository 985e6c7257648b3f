// Stands in for Prism.Commands.CompositeCommand of the Prism.Core package (not served here):
// one command that runs every registered child command.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Prism.Commands
{
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _registeredCommands = new List<ICommand>();

        public CompositeCommand()
        { }

        /// <summary>
        /// Activity monitoring (Prism's IActiveAware) has no use here; the flag is kept.
        /// </summary>
        public CompositeCommand(bool monitorCommandActivity)
        {
            MonitorCommandActivity = monitorCommandActivity;
        }

        public event EventHandler CanExecuteChanged;

        public bool MonitorCommandActivity { get; }

        public IList<ICommand> RegisteredCommands
        {
            get { lock (_registeredCommands) return _registeredCommands.ToList(); }
        }

        public virtual void RegisterCommand(ICommand command)
        {
            if (command == null) throw new ArgumentNullException(nameof(command));
            if (command == this) throw new ArgumentException("Cannot register a CompositeCommand in itself.");

            lock (_registeredCommands)
            {
                if (_registeredCommands.Contains(command))
                    throw new InvalidOperationException("Cannot register the same command twice in the same CompositeCommand.");
                _registeredCommands.Add(command);
            }

            command.CanExecuteChanged += OnRegisteredCommandCanExecuteChanged;
            OnCanExecuteChanged();
        }

        public virtual void UnregisterCommand(ICommand command)
        {
            if (command == null) throw new ArgumentNullException(nameof(command));

            bool removed;
            lock (_registeredCommands) removed = _registeredCommands.Remove(command);

            if (!removed) return;
            command.CanExecuteChanged -= OnRegisteredCommandCanExecuteChanged;
            OnCanExecuteChanged();
        }

        /// <summary>
        /// True when at least one command is registered and every one of them can execute.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            var commands = RegisteredCommands;
            return commands.Count > 0 && commands.All(x => x.CanExecute(parameter));
        }

        public virtual void Execute(object parameter)
        {
            // Runs every registered command, whatever the flag; Prism's version, when built with
            // monitorCommandActivity true, skips IActiveAware commands that are inactive.
            foreach (var command in RegisteredCommands)
                command.Execute(parameter);
        }

        /// <summary>
        /// Raises the event on the calling thread, unlike Prism, which posts it to the
        /// SynchronizationContext the command was created on when raised from another context.
        /// </summary>
        protected virtual void OnCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        private void OnRegisteredCommandCanExecuteChanged(object sender, EventArgs e) => OnCanExecuteChanged();
    }
}
