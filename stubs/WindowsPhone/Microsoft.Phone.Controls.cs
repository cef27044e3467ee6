// Plain stand-in for the Windows Phone controls (Microsoft.Phone.Controls): a frame that keeps the
// journal of the pages it has shown, pages, and a web browser that navigates for real over HTTP.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : UserControl { }

    public class PhoneApplicationFrame : UIElement
    {
        private readonly Stack<KeyValuePair<Uri, object>> back = new Stack<KeyValuePair<Uri, object>>();
        private readonly Stack<KeyValuePair<Uri, object>> forward = new Stack<KeyValuePair<Uri, object>>();

        public object Content { get; private set; }
        public Uri Source { get; private set; }
        public bool CanGoBack { get { return back.Count > 0; } }
        public bool CanGoForward { get { return forward.Count > 0; } }

        /// <summary>
        /// Shows a new page for the address; the page shown before goes into the journal.
        /// </summary>
        public bool Navigate(Uri source)
        {
            if (Content != null) back.Push(new KeyValuePair<Uri, object>(Source, Content));
            forward.Clear();
            Show(new KeyValuePair<Uri, object>(source, new PhoneApplicationPage()));
            return true;
        }

        /// <summary>
        /// Throws InvalidOperationException when the journal holds no page to go back to.
        /// </summary>
        public void GoBack()
        {
            var entry = back.Pop();
            forward.Push(new KeyValuePair<Uri, object>(Source, Content));
            Show(entry);
        }

        public void GoForward()
        {
            var entry = forward.Pop();
            back.Push(new KeyValuePair<Uri, object>(Source, Content));
            Show(entry);
        }

        private void Show(KeyValuePair<Uri, object> entry)
        {
            Source = entry.Key;
            Content = entry.Value;
        }
    }

    public class NavigatingEventArgs : EventArgs
    {
        public Uri Uri { get; set; }
        public bool Cancel { get; set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public Uri Uri { get; set; }
        public Exception Exception { get; set; }
    }

    /// <summary>
    /// Navigates with GET requests, following redirects one by one: Navigating is raised for each
    /// address (a handler may cancel it), NavigationFailed when a request fails.
    /// </summary>
    public class WebBrowser : UIElement
    {
        public event EventHandler<NavigatingEventArgs> Navigating;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public void Navigate(Uri uri)
        {
            Task.Run(() => Browse(uri));
        }

        private async Task Browse(Uri uri)
        {
            try
            {
                using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
                {
                    while (uri != null)
                    {
                        var navigating = new NavigatingEventArgs { Uri = uri };
                        Navigating?.Invoke(this, navigating);
                        if (navigating.Cancel) return;

                        var response = await client.GetAsync(uri);
                        var code = (int)response.StatusCode;
                        if (code >= 400) throw new WebException("HTTP " + code + " at " + uri);
                        var location = response.Headers.Location;
                        uri = code >= 300 && location != null ? new Uri(uri, location) : null;
                    }
                }
            }
            catch (Exception ex)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs { Uri = uri, Exception = ex });
            }
        }
    }
}
