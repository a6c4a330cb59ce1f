using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO; //To handle streams & 
using System.Net; //requests and responses etc
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Windows.Media.Animation; //the transitions and the animations used are handled.
using System.Threading; //To run the login on a background thread
using Torrimex.Properties;//Assianet properties contain the strings that are read from the Settings files.
using com.gui.effects.minToTray;//Minimises the window to the tray i.e. onto the system tray.

namespace Torrimex
{    
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        System.Timers.Timer Keep_Alive = new System.Timers.Timer();

        // Retrieve the UserAgent string from the Settings file
        public string UA = Properties.Settings.Default.UserAgent;
        public Uri GlobalURI = Properties.Settings.Default.GlobalURL;
        public string HostName = Properties.Settings.Default.Hostname;
        public string Username = Properties.Settings.Default.User;
        public string Passwd = Properties.Settings.Default.Pass;
        public string EncodingType = Properties.Settings.Default.EncType;
        public bool autoLoginEnabled = Properties.Settings.Default.autoLogin;
        public bool DebugEnabled = Properties.Settings.Default.Debug;

        public MainWindow()
        {
            InitializeComponent();
            // Call to the Minimize to tray method. 
            MinToTray.Enable(this, Torrimex.Resources.Ico_Resource.Torrimex_logo);
            Keep_Alive.AutoReset = true; Keep_Alive.Enabled = false; Keep_Alive.Interval = 300000; Keep_Alive.Elapsed += new System.Timers.ElapsedEventHandler(Keep_Alive_Elapsed);
        }

        // The elapsed event of the keep alive timer 
        private void Keep_Alive_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Send_KeepAlive();
        }
      

   
        /// <summary>
        /// Code to login
        /// The code to login is separated out in a different thread as it is possible to separate the keepalive and
        /// keep track of the timedout status based on the content in the response message.
        /// </summary>
        public void Login()
        {
            string resp = "Not Able To Connect To Server";
            string postString = String.Format("auth_user={0}&auth_pass={1}&accept=Login+%3E%3E",
                                                   Uri.EscapeDataString(Username ?? ""),
                                                   Uri.EscapeDataString(Passwd ?? ""));
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.Host] = HostName;
                    client.Headers[HttpRequestHeader.ContentType] = EncodingType;
                    client.Headers[HttpRequestHeader.UserAgent] = UA;
                    resp = client.UploadString(GlobalURI, postString);
                    if (resp.Contains("failed") == false)
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                            {
                                ShowStatusMessage(Username + " is successfully logged in !!!");
                                ConnectionStatusIndicator(Brushes.YellowGreen, fillMode.Full);
                                changeLogin_outButtonContent("Login");
                            }));

                        this.Dispatcher.Invoke(new Action(() => { this.WindowState = WindowState.Minimized; }));
                        Keep_Alive.Start();
                    }
                    else
                    {                        
                        ShowStatusMessage("Unable To Log In !! Please Check Your Username and Password");
                        ConnectionStatusIndicator(Brushes.Blue, fillMode.Partial);
                    }
                }
            }
            catch (WebException ex)
            {
                this.Dispatcher.Invoke(new Action(() => 
                                                {
                                                    this.ShowStatusMessage("Cannot log in using " + this.Username + " - " + ex.Message);
                                                    this.ConnectionStatusIndicator(Brushes.Blue, fillMode.Partial);
                                                }));
            }
            catch (ArgumentNullException ex)
            {
                this.Dispatcher.Invoke(new Action(() => 
                                                {
                                                    this.ShowStatusMessage("Cannot log in using " + this.Username + " - " + ex.Message);
                                                    this.ConnectionStatusIndicator(Brushes.Blue, fillMode.Partial);
                                                }));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (this.DebugEnabled)
                {
                    MessageBox.Show(resp);
                }
            }
        }

        public void Logout()
        {

            string postString = String.Format("logout_id={0}&logout=Logout",
                                                   Uri.EscapeDataString(this.Username ?? ""));
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.Host] = HostName;
                    client.Headers[HttpRequestHeader.ContentType] = EncodingType;
                    client.Headers[HttpRequestHeader.UserAgent] = UA;
                    string response = client.UploadString(GlobalURI, postString);
                    this.Dispatcher.Invoke(new Action(() =>
                        {
                            ShowStatusMessage(Username + " is successfully logged out !!!");
                            ConnectionStatusIndicator(Brushes.Red, fillMode.Step);
                            this.changeLogin_outButtonContent("Logout");
                        }));
                    
                    
                    if (DebugEnabled)
                    {           
                        MessageBox.Show(response);
                    }                    
                }
                Keep_Alive.Stop();
            }
            catch (WebException ex)
            {
                
                this.Dispatcher.Invoke(new Action(() => 
                                                {
                                                    this.ShowStatusMessage("Cannot log out using " + this.Username + " - " + ex.Message);
                                                    this.ConnectionStatusIndicator(Brushes.Blue, fillMode.Partial);
                                                }));
            }
            catch (ArgumentNullException ex)
            {
                MessageBox.Show(ex.Message, "Parameter missing or parameter type mismatch", MessageBoxButton.OKCancel, MessageBoxImage.Hand);
                this.Dispatcher.Invoke(new Action(() => 
                                                {
                                                    this.ShowStatusMessage("Cannot log out using " + this.Username + " - " + ex.Message);
                                                    this.ConnectionStatusIndicator(Brushes.Blue, fillMode.Partial);
                                                }));
            }
            catch (Exception ex)
            {
                         throw ex;
            }
            finally
            {             
            }

        }

        public void Send_KeepAlive()
        {
            string postString = String.Format("alive=y&un={0}",
                                                    Uri.EscapeDataString(this.Username ?? ""));
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.Host] = HostName;
                    client.Headers[HttpRequestHeader.ContentType] = EncodingType;
                    client.Headers[HttpRequestHeader.UserAgent] = UA;
                    client.UploadString(GlobalURI, postString);
                    // Do not display response from keep alive.
                }
            }
            catch (WebException ex)
            {
                this.Dispatcher.Invoke(new Action(() => 
                                                {
                                                    this.ShowStatusMessage("Cannot send keep alive message  - " + ex.Message); 
                                                    this.ConnectionStatusIndicator(Brushes.Blue, fillMode.Partial); 
                                                    this.Keep_Alive.Stop();
                                                }));
            }
            catch (ArgumentNullException ex)
            {
                this.Dispatcher.Invoke(new Action(() => 
                                                {
                                                    this.ShowStatusMessage("Cannot send keep alive message  - " + ex.Message); 
                                                    this.ConnectionStatusIndicator(Brushes.Blue, fillMode.Partial); 
                                                    this.Keep_Alive.Stop();
                                                }));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {                
            }
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.ConnectionStatusIndicator(Brushes.Yellow, fillMode.Step);

            if (autoLoginEnabled) this.LoginProxy(true);            
        }

        private void enableSettingsControls()
        {
            tbURL.Visibility = Visibility.Visible;
            tbUserName.Visibility = Visibility.Visible;
            passwordBox.Visibility = Visibility.Visible;
            label1.Visibility = Visibility.Visible;
            label2.Visibility = Visibility.Visible;
            label3.Visibility = Visibility.Visible;
            cbAutoLogin.Visibility = Visibility.Visible;
            cbDebug.Visibility = Visibility.Visible;
            this.btnSave.Visibility = Visibility.Visible;
            this.btnCancel.Visibility = Visibility.Visible;

            FeedSettingsPage();
        }

        private void disableSettingsControls()
        {
            tbURL.Visibility = Visibility.Hidden;
            tbUserName.Visibility = Visibility.Hidden;
            passwordBox.Visibility = Visibility.Hidden;
            label1.Visibility = Visibility.Hidden;
            label2.Visibility = Visibility.Hidden;
            label3.Visibility = Visibility.Hidden;
            cbAutoLogin.Visibility = Visibility.Hidden;
            cbDebug.Visibility = Visibility.Hidden;
            btnSave.Visibility = Visibility.Hidden;
            btnCancel.Visibility = Visibility.Hidden;
        }

        private void enableHomeControls()
        {
        }

        private void disableHomeControls()
        {
        }

        //Required to Allow Dragging of the Window. 
        private void window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }


        private void changeLogin_outButtonContent(string currentState)
        {
            if (currentState == "Login")
            {
                this.btn_Login_Out.Content = "Logout";
                this.btn_Login_Out.Style = ((Style)this.FindResource("LogoutButtonStyle"));
            }
            else
            {
                this.btn_Login_Out.Content = "Login";
                this.btn_Login_Out.Style = ((Style)this.FindResource("LoginButtonStyle")); 
            }
        }

        private void btn_LogIn_Out_Click(object sender, RoutedEventArgs e)
        {           
            Panel.SetZIndex(Top, 1);
            Panel.SetZIndex(Bottom, -1);
            this.enableHomeControls();
            this.disableSettingsControls();
            if (this.btn_Login_Out.Content.ToString() == "Login")
            {
                try
                {
                    this.LoginProxy(true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error in Log In : " + ex);
                }
            }
            else 
            {
                try
                {
                    this.ShowStatusMessage("Trying to log out !!");
                    this.Logout();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error in Logout() : " + ex);
                }
            }
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            string errorCondition = "";
            
            if (this.tbUserName.Text != "")
            {
                Torrimex.Properties.Settings.Default.User = tbUserName.Text;
            }
            else
            { 
                errorCondition += "Username Cannot Be Empty" + Environment.NewLine;
            }

            if (this.passwordBox.Password != "")
            {
                Torrimex.Properties.Settings.Default.Pass = passwordBox.Password;
            }
            else
            {
                errorCondition += "Password Cannot Be Empty" + Environment.NewLine;
            }


            try
            {
                Torrimex.Properties.Settings.Default.GlobalURL = new Uri(this.tbURL.Text);
                Torrimex.Properties.Settings.Default.Hostname = Torrimex.Properties.Settings.Default.GlobalURL.Host + ":8001";
            }
            catch (UriFormatException ex)
            {
                errorCondition += "Malformed URL Try Again !! " + ex + Environment.NewLine;
            }
            catch (ArgumentNullException ex)
            {
                errorCondition += "URL Cannot Be Empty"+ ex + Environment.NewLine;                
            }

            


            // Handle all the exceptions here.
            if (errorCondition != "")
            {                
                // Drop the values set above so that only a full save changes the settings.
                Torrimex.Properties.Settings.Default.Reload();
                this.ShowErrorSlider(errorCondition);
            }
            else
            {
                // Do no place any exception conditions beyond this point as that will cause an unuseful exception on this window. 
                Torrimex.Properties.Settings.Default.Debug = this.cbDebug.IsChecked.Value;
                Torrimex.Properties.Settings.Default.autoLogin = this.cbAutoLogin.IsChecked.Value;
                Torrimex.Properties.Settings.Default.Save();
                                
                
                
                GlobalURI = Torrimex.Properties.Settings.Default.GlobalURL;
                HostName = Torrimex.Properties.Settings.Default.Hostname;
                Username = Torrimex.Properties.Settings.Default.User;
                Passwd = Torrimex.Properties.Settings.Default.Pass;
                autoLoginEnabled = Torrimex.Properties.Settings.Default.autoLogin;
                DebugEnabled = Torrimex.Properties.Settings.Default.Debug;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Restore the saved values here.
            this.tbUserName.Text = Torrimex.Properties.Settings.Default.User;
            this.passwordBox.Password = Torrimex.Properties.Settings.Default.Pass;
            this.tbURL.Text = Torrimex.Properties.Settings.Default.GlobalURL.ToString();
        }

        private void btn_Settings_Click(object sender, RoutedEventArgs e)
        {
            Panel.SetZIndex(Top, -1);
            Panel.SetZIndex(Bottom, 1);
            this.enableSettingsControls();
            this.disableHomeControls();
        }

        private void btnMini_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void LoginProxy(bool isThreadingEnabled)
        {
            if (isThreadingEnabled)
            {
                try
                {
                    this.ShowStatusMessage("Trying to log in !!");
                    this.ConnectionStatusIndicator(Brushes.Yellow, fillMode.Step);
                    Thread LoginThread = new Thread(new ThreadStart(Login));
                    LoginThread.IsBackground = true;
                    LoginThread.Start();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(" An General exception was encountered : " + ex.Message);
                }
            }
            else
            {
                try
                {
                    this.ShowStatusMessage("Trying to log in !!");
                    this.ConnectionStatusIndicator(Brushes.Yellow, fillMode.Step);
                    Login();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("A General Exception was encountered : " + ex.Message);
                }
            }
        }

        private void FeedSettingsPage()
        {
            this.tbUserName.Text = this.Username;
            this.passwordBox.Password = this.Passwd;
            this.tbURL.Text = this.GlobalURI.ToString();
            this.cbAutoLogin.IsChecked = this.autoLoginEnabled;
            this.cbDebug.IsChecked = this.DebugEnabled;
        }

        private void ShowErrorSlider(string ErrorMessage)
        {
            tbErrorMsg.Text = "";
            DoubleAnimation dblAnim = new DoubleAnimation();
            dblAnim.From = 0d;
            dblAnim.To = 100d;
            dblAnim.Duration = System.TimeSpan.FromSeconds(0.5);
            BottomErrorPanel.BeginAnimation(System.Windows.FrameworkElement.HeightProperty, dblAnim);
            tbErrorMsg.Text = ErrorMessage;            
        }

        private void btnSliderClose_Click(object sender, RoutedEventArgs e)
        {         
            DoubleAnimation dblAnim = new DoubleAnimation();
            dblAnim.From = 100d;
            dblAnim.To = 0d;
            dblAnim.Duration = System.TimeSpan.FromSeconds(0.5);
            BottomErrorPanel.BeginAnimation(System.Windows.FrameworkElement.HeightProperty, dblAnim);
        }

        private void ShowStatusMessage(string msg)
        {
            this.Dispatcher.BeginInvoke(new Action(() => {this.tBlkStatusMsg.Text = msg;}));            
        }

        private void ConnectionStatusIndicator(Brush fillColor, fillMode mode)
        {              
            this.Dispatcher.BeginInvoke(new Action(() => {
                rcon0.Fill = Brushes.Transparent;
                rcon1.Fill = Brushes.Transparent;
                rcon2.Fill = Brushes.Transparent;
                rcon3.Fill = Brushes.Transparent;
            }));
            switch (mode)
            {
                case fillMode.Full:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                                                {
                                                    rcon0.Fill = fillColor;
                                                    rcon1.Fill = fillColor;
                                                    rcon2.Fill = fillColor;
                                                    rcon3.Fill = fillColor;
                                                }));
                    break;
                case fillMode.Partial:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                                                {
                                                    rcon0.Fill = fillColor;
                                                    rcon1.Fill = fillColor;
                                                }));
                    break;
                case fillMode.Step:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                                                {
                                                    rcon0.Fill = fillColor;
                                                    System.Threading.Thread.Sleep(100);
                                                    rcon1.Fill = fillColor;
                                                    System.Threading.Thread.Sleep(100);
                                                    rcon2.Fill = fillColor;
                                                    System.Threading.Thread.Sleep(100);
                                                    rcon3.Fill = fillColor;
                                                }));
                    break;
                default:
                    break;
            }
        }

        private enum fillMode 
        {
            Full,
            Partial,
            Step
        };
    }
}
