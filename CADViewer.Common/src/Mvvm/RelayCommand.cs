using System;

namespace CADViewer.Common.Mvvm
{
    /// <summary>
    /// MvvmLight's command. The action is held strongly, so lambdas that capture locals keep working.
    /// </summary>
    public class RelayCommand : GalaSoft.MvvmLight.Command.RelayCommand
    {
        public RelayCommand(Action execute, Func<bool> canExecute = null) : base(execute, canExecute, true)
        {
        }
    }

    public class RelayCommand<T> : GalaSoft.MvvmLight.Command.RelayCommand<T>
    {
        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null) : base(execute, canExecute, true)
        {
        }
    }
}
