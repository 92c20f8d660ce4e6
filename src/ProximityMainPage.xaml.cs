/*
 * Shows a proximity sensor reading on a Windows Phone page, using a COM object taken from
 * application resources. The constructor fetches that object only when a status resource equals
 * zero. Each time the page is navigated to, it opens the sensor, reads once and starts a 500 ms
 * timer that keeps reading. Navigating away stops the timer and closes the sensor. A done button,
 * shown only in the "CareTestSequence" context, leads to a pass/fail page there and otherwise goes
 * back.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Navigation;

namespace Proximity
{

    /// <summary>
    /// For an IUnknown-based COM import, the order of the declared methods fixes their vtable
    /// slots, so reordering Open, Close and Read would call the wrong native entries.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("D359BF46-8790-4b9c-B2A7-A1A8E393EFFC")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    interface IProximitySensorInterface
    {
        
	    void Open();
        void Close();
        void Read(out UInt32 value);
    };
 
    public partial class ProximityMainPage : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        IProximitySensorInterface proximityInterface;
        UInt32 proximityValue;
        DispatcherTimer timer;
        
        public ProximityMainPage()
        {
            InitializeComponent();
            InitializeCom();
        }
        
        public UInt32 ProximityValue
        {
            get
            {
                return proximityValue;
            }
            set
            {
                proximityValue = value;
            }
        }
        
        public DispatcherTimer Timer
        {
            get
            {
                return timer;
            }
            set
            {
                timer = value;
            }
        }
        
        protected void ReadValue()
        {
            // UInt32.MaxValue marks "no reading". If Read throws before writing the value, the
            // display stays unchanged. A real reading equal to MaxValue would also be ignored.
            UInt32 value = UInt32.MaxValue;
            if (proximityInterface != null)
            {
                try
                {
                    proximityInterface.Read(out value);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                if (value != UInt32.MaxValue)
                {
                    ProximityValue = value;
                    
                    // The number is shown first, and 0 or 1 then replace it with a label and a
                    // colour. For example, a reading of 5 shows "5" and leaves the ellipse fill as
                    // it was.
                    proximityTextBlock.Text = string.Format("{0}", ProximityValue);
                    if(ProximityValue == 0)
				    {
                        SolidColorBrush myBrush = new SolidColorBrush();
                        myBrush.Color = Colors.Yellow;
                        proximityEllipse.Fill = myBrush;
                        proximityTextBlock.Text = "Not detected";
				    }
                    else if (ProximityValue == 1)
                    {
                        SolidColorBrush myBrush = new SolidColorBrush();
                        myBrush.Color = Colors.Green;
                        proximityEllipse.Fill = myBrush;
                        proximityTextBlock.Text = "Detected";
                    }
                }
            }
        }
        
        /// <summary>
        /// If the lookup or the cast fails, the catch shows two messages and proximityInterface
        /// stays null. Every later sensor step checks for null and is skipped.
        /// </summary>
        private bool InitializeCom()
        {
            bool result = false;
            try
            {
                UInt32 opStat = (UInt32)Application.Current.Resources["OddtComStatus"];
                if (opStat == 0)
                {
                   
                    proximityInterface = (IProximitySensorInterface)Application.Current.Resources["OddtCom"];
                    result = true;
                }
                else
                {
                    // A nonzero status is shown in hex, so a status of 26 appears as "last error:
                    // 0x1a".
                    PrintErrorInfo((int)opStat);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("opening failed");
                MessageBox.Show(ex.Message);
            }
           
            return result;
        }
        
        private string GetRunContext()
        {
            string runContext = string.Empty;

            // Returns an empty string when the page was opened without a "context" query
            // parameter.
            if (NavigationContext.QueryString.ContainsKey("context"))
            {
                runContext = NavigationContext.QueryString["context"];
            }

            return runContext;
        }

        private string GetExitNavString()
        {
            string returnNav = string.Empty;

            string runContext = this.GetRunContext();
            if (runContext == "CareTestSequence")
            {
                // Any other context leaves the string empty, which DoneButton_Click treats as a
                // plain GoBack.
                returnNav = "/CareTestSequence;component/PassFailPage.xaml?id=Proximity";
            }

            return returnNav;
        }

        // When page is exited
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
           

            // The timer stops before Close, so no later tick reads from a closed sensor.
            if (Timer != null)
            {
                Timer.Stop();
            }

            if (proximityInterface != null)
            {
                proximityInterface.Close();
            }
              base.OnNavigatingFrom(e);
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs  e)
        {
              base.OnBackKeyPress(e);
            // Removing the key first lets Add succeed on every back press, because Add fails when
            // the key already exists.
            Application.Current.Resources.Remove("TestSequenceBack");
            Application.Current.Resources.Add("TestSequenceBack", true);
            
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
			
            if (GetRunContext() == "CareTestSequence")
            {
                this.doneButton.Visibility = Visibility.Visible;
            }
            

            // Open must come before the first Read. Since leaving the page calls Close, each visit
            // opens the sensor again and creates a fresh timer.
            if (proximityInterface != null)
            {
                proximityInterface.Open();
                ReadValue();
                StartTimer();
            }
        }
        
        
        private void PrintErrorInfo(int error)
        {
            MessageBox.Show(String.Format("last error: 0x{0:x}", error));
        }
        
        private void StartTimer()
        {
            Timer = new DispatcherTimer();
            // A 500 ms interval refreshes the display twice per second on the UI thread.
            Timer.Interval = TimeSpan.FromMilliseconds(500);
            Timer.Tick += new EventHandler(TimerTimedOut); Timer.Start();
        }
        
        
        private void TimerTimedOut(object sender, EventArgs eargs)
        {
            ReadValue();

        }

        private void DoneButton_Click(object sender, RoutedEventArgs e)
        {
            string navString = this.GetExitNavString();

            if (navString.Length > 0)
            {
                NavigationService.Navigate(new Uri(navString, UriKind.Relative));
            }
            else
            {
                NavigationService.GoBack();
            }


        }

    }

}
