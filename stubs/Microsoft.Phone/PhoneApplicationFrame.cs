// Stands in for the phone's frame: a window of a phone's size that tells its pages of arriving and
// leaving, hands them the query of their address, and takes Escape for the phone's Back key.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : NavigationWindow
    {
        public PhoneApplicationFrame()
        {
            Width = 480;
            Height = 800;
            ShowsNavigationUI = false;
            Background = Brushes.Black;
            // The phone hands its theme to every app.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("/Microsoft.Phone;component/PhoneTheme.xaml", UriKind.Relative)
            });
            Navigating += Frame_Navigating;
            Navigated += Frame_Navigated;
        }

        private void Frame_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            PhoneApplicationPage page = Content as PhoneApplicationPage;
            if (page != null)
            {
                page.OnNavigatingFrom(e);
            }
        }

        private void Frame_Navigated(object sender, NavigationEventArgs e)
        {
            PhoneApplicationPage page = e.Content as PhoneApplicationPage;
            if (page != null)
            {
                // As on the phone, going back returns to the same page instance.
                page.KeepAlive = true;
                page.NavigationContext = new NavigationContext(GetQueryString(e.Uri));
                page.OnNavigatedTo(e);
            }
        }

        private static IDictionary<string, string> GetQueryString(Uri uri)
        {
            Dictionary<string, string> queryString = new Dictionary<string, string>();
            string address = uri == null ? string.Empty : uri.OriginalString;
            int start = address.IndexOf('?');
            if (start >= 0)
            {
                foreach (string pair in address.Substring(start + 1).Split('&'))
                {
                    string[] parts = pair.Split(new char[] { '=' }, 2);
                    queryString[parts[0]] = parts.Length > 1 ? parts[1] : string.Empty;
                }
            }
            return queryString;
        }

        // Preview, so that the window's own key bindings don't take Escape first.
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                CancelEventArgs args = new CancelEventArgs();
                PhoneApplicationPage page = Content as PhoneApplicationPage;
                if (page != null)
                {
                    page.OnBackKeyPress(args);
                }
                if (!args.Cancel)
                {
                    if (CanGoBack)
                    {
                        GoBack();
                    }
                    else
                    {
                        Close();
                    }
                }
            }
        }
    }
}
