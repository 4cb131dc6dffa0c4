using System;
using System.Windows;
using TextGif.Resources;

namespace TextGif
{
    public class App : Application
    {
        // texts that the dialogs show
        public Strings strbinding = new Strings();

        // message that the login leaves for the user
        public string _AppMessageContent = "";

        public App()
        {
            this.Startup += this.Application_Startup;
        }

        // open the colour dialog and, on top of it, the login
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Show();

            Login login = new Login();
            login.MessageBoxChange += login_MessageBoxChange;
            login.Show();
        }

        private void login_MessageBoxChange(object sender, EventArgs e)
        {
            MessageBox.Show(_AppMessageContent);
        }
    }
}
