using System;

namespace RenteTo.SDK.Windows.Platform.Services
{
	/// <summary>
	/// A helper type that can be used while passing data to the <see cref="IDialogService.ShowAlert(string, string, DialogCommand[])"/> method.
	/// Using DialogCommands to display buttons to the user in response to alerts, message boxes or other dialogs.
	/// </summary>
	public class DialogCommand
	{
		/// <summary>
		/// Deafult constructor.
		/// </summary>
		public DialogCommand() { }

		/// <summary>
		/// Overload constructor to quickly initialize the DialogCommand type.
		/// </summary>
		/// <param name="id">The unique identifier for this command.</param>
		/// <param name="text">The text displayed to the user for this command.</param>
		/// <param name="action">The action to be executed when the user selects this command.</param>
		public DialogCommand(string id, string text, Action action)
		{
			// No argument is checked, and the predefined commands below come through here with a
			// null action, so anyone running Action must allow for null. Each read of a predefined
			// command builds a new instance, so match commands by Id rather than by reference, and
			// changes to one copy never reach later reads.
			Id = id;
			Text = text;
			Action = action;
		}

		/// <summary>
		/// Gets the unique identifier for this command.
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Gets the action to be executed when the user selects this command.
		/// </summary>
		public Action Action { get; set; }

		/// <summary>
		/// Gets the text displayed to the user.
		/// </summary>
		public string Text { get; set; }


		/// <summary>
		/// Gets a predefined OK command.
		/// </summary>
		public static DialogCommand OK { get { return new DialogCommand("ok", "Ok", null); } }

		/// <summary>
		/// Gets a predefined Cancel command.
		/// </summary>
		public static DialogCommand Cancel { get { return new DialogCommand("cancel", "Cancel", null); } }

		/// <summary>
		/// Gets a predefined Yes command.
		/// </summary>
		public static DialogCommand Yes { get { return new DialogCommand("yes", "Yes", null); } }

		/// <summary>
		/// Gets a predefined No command.
		/// </summary>
		public static DialogCommand No { get { return new DialogCommand("no", "No", null); } }

		/// <summary>
		/// Gets a predefined Abort command.
		/// </summary>
		public static DialogCommand Abort { get { return new DialogCommand("abort", "Abort", null); } }

		/// <summary>
		/// Gets a predefined Retry command.
		/// </summary>
		public static DialogCommand Retry { get { return new DialogCommand("retry", "Retry", null); } }

		/// <summary>
		/// Gets a predefined None command.
		/// </summary>
		public static DialogCommand None { get { return new DialogCommand("none", "None", null); } }
	}
}
