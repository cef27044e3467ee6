/*
 * Shows an authentication control over the current phone page, waits for it to finish, then
 * removes it and puts the page content back before returning the control's result. The page
 * content either hosts the control directly or is temporarily wrapped in a new grid.
 */
using Microsoft.Phone.Controls;
using RenteTo.SDK.WindowsPhone.Controls;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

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
            Grid originalContentContainer;
            // A grid with at most one row and one column can host the control directly, because
            // the added child shares its single cell; anything else is wrapped.
            if (originalContent is Grid grid && grid.ColumnDefinitions.Count <= 1 && grid.RowDefinitions.Count <= 1)
            {
                originalContentContainer = grid;
            }
            else
            {
                originalContentContainer = new Grid
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch
                };

                // The page content is reassigned before the original element joins the wrapper,
                // since an element can have only one parent.
                page.Content = originalContentContainer;
                originalContentContainer.Children.Add(originalContent);
                wrapped = true;
            }

            originalContentContainer.Children.Add(control);

            control.Launch(StartUri, EndUri);
            // Polls every 25 ms without blocking the UI thread until the control sets IsComplete.
            while (!control.IsComplete)
                await Task.Delay(25);

            var result = control.Result;

            control.Visibility = Visibility.Collapsed;
            originalContentContainer.Children.Remove(control);

            // The page is restored only when a wrapper was created here; a reused grid just loses
            // the control.
            if (wrapped)
            {
                originalContentContainer.Children.Remove(originalContent);
                page.Content = originalContent;
            }

            return result;
        }
    }
}
