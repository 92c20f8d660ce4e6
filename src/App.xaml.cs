using System;
using System.Windows;
using Microsoft.Phone.Controls;

namespace Proximity
{
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The page takes the sensor and its status from these resources, so they are set before
            // the page is made; a failure's HRESULT is what the page reports as its last error.
            try
            {
                Resources["OddtCom"] = new OddtCom();
                Resources["OddtComStatus"] = (UInt32)0;
            }
            catch (Exception ex)
            {
                Resources["OddtComStatus"] = (UInt32)ex.HResult;
            }

            // A launch query goes to the page, as the phone opens a page with its query.
            string address = "/ProximityMainPage.xaml";
            if (e.Args.Length > 0)
            {
                address += "?" + e.Args[0];
            }
            PhoneApplicationFrame frame = new PhoneApplicationFrame();
            frame.Navigate(new Uri(address, UriKind.Relative));
            frame.Show();
        }
    }
}
