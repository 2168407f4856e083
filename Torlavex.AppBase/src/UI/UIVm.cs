/*
 * A base view model that raises PropertyChanged when a property is set and caches one ICommand per
 * handler delegate, so bindings get the same command object on every read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace Torlavex.UI.Mvvm
{
    public class UIVm : INotifyPropertyChanged
    {
        /// <summary>
        /// Delegates are equal when they share target and method, so a method group maps to one
        /// command; a lambda that captures variables is a new delegate on each call and adds a new
        /// entry every time.
        /// </summary>
        private readonly Dictionary<Delegate, ICommand> _commands = new Dictionary<Delegate, ICommand>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Builds a new DependencyObject on each read; true only while hosted in a XAML designer.
        /// </summary>
        public static bool IsInDesignMode => DesignerProperties.GetIsInDesignMode(new DependencyObject());

        /// <summary>
        /// Sets the field and notifies; false when the value did not change.
        /// </summary>
        protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Uses the default comparer, which for a reference type without its own Equals
            // compares identity.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            // Notifies after assigning, so handlers read the new value.
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// One command per handler, made on first use.
        /// </summary>
        protected ICommand EnsureCommand(Action execute)
        {
            if (!_commands.TryGetValue(execute, out var command))
            {
                // CanExecute is always true and CanExecuteChanged drops its subscribers, so bound
                // controls are never disabled by the command.
                _commands[execute] = command = new Command(_ => execute());
            }
            return command;
        }

        protected ICommand EnsureCommand<T>(Action<T> execute)
        {
            if (!_commands.TryGetValue(execute, out var command))
            {
                // A null parameter throws NullReferenceException when T is a value type, and a
                // parameter of another type throws InvalidCastException.
                _commands[execute] = command = new Command(p => execute((T)p));
            }
            return command;
        }

        private class Command : ICommand
        {
            private readonly Action<object> _execute;

            public Command(Action<object> execute)
            {
                _execute = execute;
            }

            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter) => _execute(parameter);
        }
    }
}
