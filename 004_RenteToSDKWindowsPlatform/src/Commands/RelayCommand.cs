using System;
using System.Windows.Input;

namespace RenteTo.SDK.Windows.Platform.Commands
{
	/// <summary>
	/// A command that runs the action it was made from, with the command's parameter.
	/// </summary>
	public class RelayCommand : ICommand
	{
		private readonly Action<object> execute;

		public RelayCommand(Action execute) : this(parameter => execute())
		{
		}

		public RelayCommand(Action<object> execute)
		{
			this.execute = execute;
		}

		public event EventHandler CanExecuteChanged { add { } remove { } }

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			execute(parameter);
		}
	}
}
