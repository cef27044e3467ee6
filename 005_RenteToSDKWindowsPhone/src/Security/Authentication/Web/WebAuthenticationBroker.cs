using Microsoft.Phone.Controls;
using RenteTo.SDK.WindowsPhone.Controls;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace RenteTo.SDK.WindowsPhone.Security.Authentication.Web
{
    public static class WebAuthenticationBroker
    {
        public static async Task<WebAuthenticationResult> AuthenticateAsync(WebAuthenticationOptions webAuthenticationOptions, Uri StartUri, Uri EndUri = null)
        {
            var frame = (PhoneApplicationFrame)Application.Current.RootVisual;
            var page = (PhoneApplicationPage)frame.Content;
            var originalContent = page.Content;

            var control = new WebAuthenticationBrokerControl();
            var wrapped = false;
            System.Windows.Controls.Grid originalContentContainer;
            // A grid with at most one row and one column is reused as is, so the overlay added
            // later fills the whole page area on top of the existing content.
            if (originalContent is System.Windows.Controls.Grid && (originalContent as System.Windows.Controls.Grid).ColumnDefinitions.Count <= 1 && (originalContent as System.Windows.Controls.Grid).RowDefinitions.Count <= 1)
            {
                originalContentContainer = (System.Windows.Controls.Grid)originalContent;
            }
            else
            {
                originalContentContainer = new System.Windows.Controls.Grid
                {
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                    VerticalAlignment = System.Windows.VerticalAlignment.Stretch
                };

                // The page must drop its content before the grid adopts it, since an element can
                // have only one parent.
                page.Content = (originalContentContainer);
                originalContentContainer.Children.Add(originalContent);
                wrapped = true;
            }

            originalContentContainer.Children.Add(control);

            control.Launch(StartUri, EndUri);
            // Polls every 25 ms; awaiting keeps the UI thread free, and the call never returns if
            // the control never completes.
            while (!control.IsComplete)
                await Task.Delay(25);

            var result = control.Result;

            control.Visibility = Visibility.Collapsed;
            originalContentContainer.Children.Remove(control);

            if (wrapped)
            {
                // Detached first so the page can take it back.
                originalContentContainer.Children.Remove(originalContent);
                page.Content = originalContent;
            }

            return result;
        }
    }
}
