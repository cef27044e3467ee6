namespace RenteTo.SDK.Windows.Platform.Services
{
    public abstract partial class NavigationServiceBase
    {
        /// <summary>
        /// Goes back one step.
        /// </summary>
        public abstract void GoBack();

        /// <summary>
        /// Goes forward one step.
        /// </summary>
        public abstract void GoForward();

        /// <summary>
        /// Called by the base constructor.
        /// </summary>
        protected abstract void Initialize();
    }
}
