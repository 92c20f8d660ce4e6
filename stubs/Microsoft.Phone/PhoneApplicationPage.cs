// Stands in for the phone's page: a WPF Page that the phone tells of arriving, leaving and the Back
// key, and hands the query of the address it was reached by.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public enum SupportedPageOrientation
    {
        Portrait
    }

    public enum PageOrientation
    {
        Portrait
    }

    public class NavigationContext
    {
        public NavigationContext(IDictionary<string, string> queryString)
        {
            QueryString = queryString;
        }

        public IDictionary<string, string> QueryString { get; private set; }
    }

    public class PhoneApplicationPage : Page
    {
        // This stand-in has one orientation, so these only keep what the page sets.
        public SupportedPageOrientation SupportedOrientations { get; set; }

        public PageOrientation Orientation { get; set; }

        public NavigationContext NavigationContext { get; internal set; }

        // Protected internal so that the phone's frame, in this assembly, can call them.
        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
        }

        protected internal virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }
    }
}
