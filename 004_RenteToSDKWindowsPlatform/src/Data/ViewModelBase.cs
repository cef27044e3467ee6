using System;
using System.Windows.Input;
using RenteTo.SDK.Windows.Platform.Commands;
using RenteTo.SDK.Windows.Platform.Events;

namespace RenteTo.SDK.Windows.Platform.Data
{
	/// <summary>
	/// Base type for any view model with commands exposed to the view.
	/// </summary>
	public class ViewModelBase : BindableBase
	{
		/// <summary>
		/// Constructs ViewModelBase
		/// </summary>
		public ViewModelBase()
		{
			// Each command is bound to a virtual method, so a derived class's override is what
			// runs. Select, Load, Edit, Cancel and Save throw in this base, so executing their
			// commands throws unless the method is overridden.
			SelectCommand = new RelayCommand(Select);
			LoadCommand = new RelayCommand(Load);
			EditCommand = new RelayCommand(Edit);
			CancelCommand = new RelayCommand(Cancel);
			SaveCommand = new RelayCommand(Save);
			GoBackCommand = new RelayCommand(GoBack);
			GoForwardCommand = new RelayCommand(GoForward);
			ShareCommand = new RelayCommand(Share);
			ShareTextCommand = new RelayCommand(ShareText);
			ShareUriCommand = new RelayCommand(ShareUri);
			ShareMediaCommand = new RelayCommand(ShareMedia);
			ShareObjectCommand = new RelayCommand(ShareObject);
			// Auto load is the only flag switched on here; IsShareEnabled, IsInProgress, IsEditing
			// and IsSaving are not set by the constructor.
			IsAutoLoadEnabled = true;
		}

		/// <summary>
		/// Event raised before the View is loaded for the view model.
		/// Implementations should follow the GenericEventPattern pattern when invoking this event.
		/// </summary>
		public event RawEventHandler BeforeLoad = () => { };
		/// <summary>
		/// Event raised after the View is loaded for the view model.
		/// Implementations should follow the GenericEventPattern pattern when invoking this event.
		/// </summary>
		public event RawEventHandler Loaded = () => { };
		/// <summary>
		/// Event raised before the View is canceled for the view model.
		/// Implementations should follow the GenericEventPattern pattern when invoking this event.
		/// </summary>
		public event RawEventHandler BeforeCancel = () => { };
		/// <summary>
		/// Event raised after the View is canceled for the view model.
		/// Implementations should follow the GenericEventPattern pattern when invoking this event.
		/// </summary>
		public event RawEventHandler Canceled = () => { };
		/// <summary>
		/// Event raised before the View is saved for the view model.
		/// Implementations should follow the GenericEventPattern pattern when invoking this event.
		/// </summary>
		public event RawEventHandler BeforeSave = () => { };
		/// <summary>
		/// Event raised after the View is saved for the view model.
		/// Implementations should follow the GenericEventPattern pattern when invoking this event.
		/// </summary>
		public event RawEventHandler Saved = () => { };

		/// <summary>
		/// Called to raise the BeforeLoad event.
		/// </summary>
		protected virtual void OnBeforeLoad()
		{
			// Every event starts with an empty handler that outside code cannot remove, so Invoke
			// never meets a null delegate, even with no subscribers. No command raises these
			// events; overrides of Load, Cancel and Save must call the matching On methods
			// themselves if the events are wanted.
			BeforeLoad.Invoke();
		}

		/// <summary>
		/// Called to raise the Loaded event.
		/// </summary>
		protected virtual void OnLoaded()
		{
			Loaded.Invoke();
		}

		/// <summary>
		/// Called to raise the BeforeCancel event.
		/// </summary>
		protected virtual void OnBeforeCancel()
		{
			BeforeCancel.Invoke();
		}

		/// <summary>
		/// Called to raise the Canceled event.
		/// </summary>
		protected virtual void OnCanceled()
		{
			Canceled.Invoke();
		}

		/// <summary>
		/// Called to raise the BeforeSave event.
		/// </summary>
		protected virtual void OnBeforeSave()
		{
			BeforeSave.Invoke();
		}

		/// <summary>
		/// Called to raise the Saved event.
		/// </summary>
		protected virtual void OnSaved()
		{
			Saved.Invoke();
		}

		/// <summary>
		/// Called by the ShareCommand to send the generic share info.
		/// The implementation of this method MUST return information to share.
		/// </summary>
		public virtual ShareInfo OnShare()
		{
			throw new NotImplementedException("Overrid OnShare on the ViewModel");
		}

		/// <summary>
		/// Called by the ShareUriCommand to send the share info for URI sharing.
		/// The implementation of this method MUST return information to share.
		/// </summary>
		/// <returns></returns>
		public virtual ShareInfo OnShareUri()
		{
			throw new NotImplementedException("Overrid OnShareUri on the ViewModel");
		}

		/// <summary>
		/// Called by the ShareTextCommand to send the share info for Text sharing.
		/// The implementation of this method MUST return information to share.
		/// </summary>
		/// <returns></returns>
		public virtual ShareInfo OnShareText()
		{
			throw new NotImplementedException("Overrid OnShareText on the ViewModel");
		}

		/// <summary>
		/// Called by the ShareMediaCommand to send the share info for Media sharing.
		/// The implementation of this method MUST return information to share.
		/// </summary>
		/// <returns></returns>
		public virtual ShareInfo OnShareMedia()
		{
			throw new NotImplementedException("Overrid OnShareMedia on the ViewModel");
		}

		/// <summary>
		/// Called by the ShareObjectCommand to send the share info for Object sharing.
		/// The implementation of this method MUST return information to share.
		/// </summary>
		/// <returns></returns>
		public virtual ShareInfo OnShareObject()
		{
			throw new NotImplementedException("Overrid OnShareObject on the ViewModel");
		}

		/// <summary>
		/// The default share command to enable sharing content to, from this app but using the default options.
		/// This command is bound to the <see cref="ViewModelBase.ShareCommand"/> on this ViewModel.
		/// </summary>
		public ICommand ShareCommand { get; set; }
		/// <summary>
		/// Called when the ShareCommand is executed.
		/// This implementation will communicate with the ShareService to 
		/// launch the share prompt so the user can select which App(s) to share the content with.
		/// </summary>
		protected virtual void Share()
		{
			// This does not call OnShare; it only opens the share prompt.
			AppServices.Current.ShareService.ShowShareUI();
		}

		/// <summary>
		/// The share Text command to enable sharing text, from this app.
		/// This command is bound to the <see cref="ViewModelBase.ShareTextCommand"/> on this ViewModel.
		/// </summary>
		public ICommand ShareTextCommand { get; set; }
		/// <summary>
		/// Called when the ShareTextCommand is executed.
		/// This implementation will communicate with the ShareService to 
		/// launch the share prompt so the user can select which App(s) to share the content with.
		/// </summary>	
		protected virtual void ShareText()
		{
			var info = OnShareText();
			// The override must return a ShareInfo with non-null Content, or this line throws
			// NullReferenceException. Content goes out in its ToString() form, so any object
			// works; for example, the int 42 is shared as "42".
			AppServices.Current.ShareService.ShareText(info.Content.ToString());
		}

		/// <summary>
		/// The share Uri command to enable sharing a Uri to a web resource from this app.
		/// This command is bound to the <see cref="ViewModelBase.ShareUriCommand"/> on this ViewModel.
		/// </summary>
		public ICommand ShareUriCommand { get; set; }
		/// <summary>
		/// Called when the ShareUriCommand is executed.
		/// This implementation will communicate with the ShareService to 
		/// launch the share prompt so the user can select which App(s) to share the content with.
		/// </summary>	
		protected virtual void ShareUri()
		{
			var info = OnShareUri();
			// The as cast does not throw. Content that is not a Uri reaches ShareUri as null,
			// while Title and Message are passed unchanged.
			AppServices.Current.ShareService.ShareUri(info.Title, info.Message, info.Content as Uri);
		}

		/// <summary>
		/// The share Media command to enable sharing a share method for media (images, videos) from this app.
		/// This command is bound to the <see cref="ViewModelBase.ShareMediaCommand"/> on this ViewModel.
		/// </summary>
		public ICommand ShareMediaCommand { get; set; }
		/// <summary>
		/// Called when the ShareMediaCommand is executed.
		/// This implementation will communicate with the ShareService to 
		/// launch the share prompt so the user can select which App(s) to share the content with.
		/// </summary>	
		protected virtual void ShareMedia()
		{
			var info = OnShareMedia();
			// As with text sharing, info and its Content must be non-null, and Content is passed
			// on in its ToString() form.
			AppServices.Current.ShareService.ShareMedia(info.Content.ToString());
		}

		/// <summary>
		/// The share Object command to enable sharing a platform object, from this app.
		/// This command is bound to the <see cref="ViewModelBase.ShareObjectCommand"/> on this ViewModel.
		/// </summary>
		public ICommand ShareObjectCommand { get; set; }
		/// <summary>
		/// Called when the ShareObjectCommand is executed.
		/// This implementation will communicate with the ShareService to 
		/// launch the share prompt so the user can select which App(s) to share the content with.
		/// </summary>	
		protected virtual void ShareObject()
		{
			var info = OnShareObject();
			// Content is passed on as it is, with no conversion; only info itself must be non-null
			// here.
			AppServices.Current.ShareService.ShareObject(info.Content);
		}

		/// <summary>
		/// The select command to be called when someone selects an item
		/// on a ListView on the View for this ViewModel.
		/// </summary>
		public ICommand SelectCommand { get; set; }
		/// <summary>
		/// Used when the View needs to select a ViewModel object to be used when navigating to another view.
		/// </summary>
		/// <param name="param"></param>
		protected virtual void Select(object param)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The load command meant to be bound to the View LoadCommand.
		/// </summary>
		public ICommand LoadCommand { get; set; }
		/// <summary>
		/// This method should be implemented by each view model that is
		/// configured with an autoload function. In other words, so the
		/// view model's LoadCommand is called when the view is loaded
		/// the LoadCommand is executed.
		/// </summary>
		protected virtual void Load()
		{
			// IsAutoLoadEnabled starts true, so a view model that keeps auto load on needs this
			// override, or loading ends in this exception.
			throw new NotImplementedException("You MUST implement the Load method in the ViewModel");
		}

		/// <summary>
		/// The edit command that is bound to any view that wishes to gain edit capabilities for content.
		/// </summary>
		public ICommand EditCommand { get; set; }
		/// <summary>
		/// Implementations should override this method as necessary.
		/// </summary>
		protected virtual void Edit()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The save command that is bound to any view that wishes to save edited content.
		/// </summary>
		public ICommand SaveCommand { get; set; }
		/// <summary>
		/// Implementations should override this method as necessary.
		/// </summary>
		protected virtual void Save()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The cancel command that is bound to any view that wishes to gain cancel capabilities for content.
		/// </summary>
		public ICommand CancelCommand { get; set; }
		/// <summary>
		/// Implementations should override this method as necessary.
		/// </summary>
		protected virtual void Cancel()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The default go back Command. This ViewModel is bound to the
		/// <see cref="ViewModelBase.GoBackCommand"/> command.
		/// </summary>
		public ICommand GoBackCommand { get; set; }
		/// <summary>
		/// Called when the GoBackCommand is executed.
		/// This implementation will communicate with the NavigationService to navigate
		/// backwards to the previous View.
		/// </summary>
		protected virtual void GoBack()
		{
			// CanGoBack is not checked first; what happens when there is no previous view is left
			// to the NavigationService.
			AppServices.Current.NavigationService.GoBack();
		}

		/// <summary>
		/// The default go Forward Command. This ViewModel is bound to the
		/// <see cref="ViewModelBase.GoForwardCommand"/> command.
		/// </summary>
		public ICommand GoForwardCommand { get; set; }
		/// <summary>
		/// Called when the GoForwardCommand is executed.
		/// This implementation will communicate with the NavigationService to navigate
		/// forwards to the next View.
		/// </summary>
		protected virtual void GoForward()
		{
			// No check is made that a next view exists; that case is left to the
			// NavigationService.
			AppServices.Current.NavigationService.GoForward();
		}

		/// <summary>
		/// Used to control whether the ShareCommand is enabled for this ViewModel
		/// and sent content can be shared.
		/// </summary>
		public bool IsShareEnabled
		{
			// Nothing in this class reads this flag; the share commands are created without any
			// check on it.
			get { return Get<bool>(); }
			set { Set(value); }
		}

		/// <summary>
		/// Used to control whether behaviors are enabled to auto load content when this ViewModel
		/// is shown.
		/// </summary>
		public bool IsAutoLoadEnabled
		{
			get { return Get<bool>(); }
			set { Set(value); }
		}

		/// <summary>
		/// Used to check if the current view model can go back.
		/// </summary>
		public bool CanGoBack
		{
			// Read live from the NavigationService on every get. This class raises no change
			// notice for it, so a binding does not refresh on its own after navigation.
			get { return AppServices.Current.NavigationService.CanGoBack; }
		}

		/// <summary>
		/// Represents if the viewmodel is processing any request.
		/// This flag is turned on before an async task is executed
		/// and turned off when the task completes. This allows
		/// us to provide a loading UI indicator or animation.
		/// </summary>
		public bool IsInProgress
		{
			// Nothing in this class sets this flag, IsEditing or IsSaving; derived classes turn
			// them on and off around their own work.
			get { return Get<bool>(); }
			set { Set(value); }
		}

		/// <summary>
		/// When set to true, indicates your viewmodel is in EditMode.
		/// Allowing you to bind properties and disable visibility of elements not
		/// used for editing in the View when in read mode.
		/// </summary>
		public bool IsEditing
		{
			get { return Get<bool>(); }
			set { Set(value); }
		}

		/// <summary>
		/// When set to true, indicates your viewmodel is in a saving state mode.
		/// Allowing you to bind to this property to display save content to your user
		/// before displaying the appropriate view.
		/// </summary>
		public bool IsSaving
		{
			get { return Get<bool>(); }
			set { Set(value); }
		}
	}
}
