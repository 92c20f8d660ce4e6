// Stands in for the test sequence's pass/fail page: it shows which test finished.
using System;
using System.Windows.Navigation;

namespace CareTestSequence
{
    public partial class PassFailPage : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        public PassFailPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            testTextBlock.Text = String.Format("{0} finished", NavigationContext.QueryString["id"]);
        }
    }
}
