namespace RenteTo.SDK.Windows.Platform.Services
{
    public abstract partial class NavigationServiceBase
    {        
        /// <summary>
        /// Gets a value indicating whether this instance can go back.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can go back; otherwise, <c>false</c>.
        /// </value>
        public abstract bool CanGoBack { get; }

        /// <summary>
        /// Gets a value indicating whether this instance can go forward.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can go forward; otherwise, <c>false</c>.
        /// </value>
        public abstract bool CanGoForward { get; }

        public NavigationServiceBase()
        {
            // Initialize runs from the base constructor, before any derived constructor body has
            // set its own fields.
            this.Initialize();
        }

        /// <summary>
        /// Goes back the specified number of steps.
        /// </summary>
        /// <param name="size">The size.</param>
        public virtual void GoBack(int size)
        {
            try
            {
                // Zero or a negative size does nothing. The first exception stops the remaining
                // steps and is swallowed.
                for (int i = 0; i < size; i++)
                {
                    this.GoBack();
                }
            }
            catch { }
        }
    }
}
