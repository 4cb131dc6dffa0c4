/*
 * Collects a user name and password and checks them with an asynchronous HTTP GET to a remote
 * login service. OKButton_Click requires both fields and calls Connect. The completion handler
 * treats the exact body "success" as a valid login. On success it sets the app-wide message,
 * raises MessageBoxChange, stores the user name with a salted PBKDF2 hash of the password in
 * isolated storage, and closes with true. Any other body marks that a new login is needed and
 * closes with false. A transport error only shows a message and leaves the window open.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;
using System.IO;
using System.Security.Cryptography;

namespace TextGif
{
    public partial class Login : ChildWindow
    {
        private IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;

        /// <summary>
        /// The event is raised after App._AppMessageContent has been set, so subscribers can read
        /// the new message text from the App.
        /// </summary>
        public event EventHandler<EventArgs> MessageBoxChange; 

        public Login()
        {
            InitializeComponent();
            this.Title = (Application.Current as App).strbinding.strLogin;
        }

        // need login again for start image interaction
        public bool _bIsNeedResetLogin { get; set; }

        // has result connection with http get
        private bool _bIsConnectHttp;

        /// <summary>
        /// This holds an English status line that is overwritten on each completed login attempt.
        /// </summary>
        public string strValue = "";

        public void Connect(string strUserName, string strUserPassword)
        {
            // Specify connection arguments
            string arg = string.Format("?username={0}&password={1}", Uri.EscapeDataString(strUserName), Uri.EscapeDataString(strUserPassword));
            // Both values were escaped above, so characters such as & or = inside a credential
            // cannot split the query; for example "a&b" is sent as "a%26b".
            string url = "http://www.photo-gallery.example/social-galleries/index.php/login2/" + arg;

            // Each call creates its own WebClient. The handler is attached before OpenReadAsync,
            // so the completion is always delivered to webClient_OpenReadCompleted.
            WebClient client = new WebClient();
            client.OpenReadCompleted += new OpenReadCompletedEventHandler(webClient_OpenReadCompleted);
            client.OpenReadAsync(new Uri(url, UriKind.Absolute));
        }

        void webClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            // e.Result is read only when the request finished without error.
            if (e.Error == null)
            {
                using StreamReader reader = new StreamReader(e.Result);
                string strResult = reader.ReadToEnd();
                // The comparison is exact, so a body of "success\n" or "Success" counts as a
                // failure.
                if (strResult == "success")
                {
                    // The credentials are read again from the text boxes at completion time, not
                    // taken from the arguments passed to Connect.
                    string strUser = this.txtUser.Text;
                    string strUserPassword = this.txtPass.Password;

                    _bIsNeedResetLogin = false;
                    // Setting DialogResult closes the ChildWindow, but the rest of this handler
                    // still runs.
                    this.DialogResult = true;
                    this._bIsConnectHttp = false;

                    strValue = "Login Successful, You may click save \nbutton to save your photo.";

                    (Application.Current as App)._AppMessageContent = (Application.Current as App).strbinding.strLoginSuccess;
                    MessageBoxChange(this, EventArgs.Empty);


                    using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
                    {

                        // FileMode.Create replaces any existing Data.txt, so only the latest
                        // successful login is kept.
                        using (IsolatedStorageFileStream fileStream = new IsolatedStorageFileStream("Data.txt", FileMode.Create, isolatedStorage))
                        {
                            using (StreamWriter writer = new StreamWriter(fileStream))
                            {

                                // Save username and a salted hash of the password, never the password itself
                                byte[] salt = RandomNumberGenerator.GetBytes(16);
                                byte[] hash = Rfc2898DeriveBytes.Pbkdf2(strUserPassword, salt, 600000, HashAlgorithmName.SHA256, 32);
                                // The stored line looks like
                                // "UserName:ann;Password:<salt>:<hash>;". Base64 turns the 16-byte
                                // salt into 24 characters and the 32-byte hash into 44 characters.
                                string strSaveUsernamePassword = "UserName:" + strUser + ";Password:" + Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(hash) + ";";

                                writer.WriteLine(strSaveUsernamePassword);
                                writer.Close();

                                isolatedStorage.Dispose();
                            }
                        }
                    }



                }
                else
                {
                    _bIsNeedResetLogin = true;
                    this._bIsConnectHttp = false;

                    strValue = "Username and/or password is wrong.\nmake sure you received your email \nand activate your account.";
                    (Application.Current as App)._AppMessageContent = (Application.Current as App).strbinding.strLoginFailed;
                    MessageBoxChange(this, EventArgs.Empty);

                    // The dialog closes only after subscribers have been told about the failure.
                    this.DialogResult = false;
                }
            }
            else
            {
                // service unreachable: say so, the login stays open to try again
                MessageBox.Show((Application.Current as App).strbinding.strError);
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {

            // please input user name !
            if (txtUser.Text == "")
            {
                string strErrorName = (Application.Current as App).strbinding.strUserNameError;
                MessageBox.Show(strErrorName);
                return;
            }

            // User password error
            if (txtPass.Password == "")
            {
                string strErrorPassword = (Application.Current as App).strbinding.strUserPasswordError;
                MessageBox.Show(strErrorPassword);
                return;
            }


            // The window stays open while the request runs; it closes only from the completion
            // handler.
            Connect(txtUser.Text, txtPass.Password);

        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
