using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using Plugin;
using Xunit;

namespace TextGif.Tests
{
    public class LoginTests
    {
        private readonly StringWriter _output = new StringWriter();
        private readonly Host _host = new Host();
        private Login _login;
        private App _app;

        // the sign-in stand-in with one account, reached as the proxy
        static LoginTests()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint for
            // the proxy.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The thread is a background thread, so the endless Serve loop does not keep the test
            // process alive.
            new Thread(() => SignInService.Program.Serve(listener, new[] { "anna:secret" })) { IsBackground = true }.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        }

        // in the test itself, which xunit runs in a context of its own
        private void Start()
        {
            // Output is redirected before Start, so every MessageBox.Show, which the stub prints,
            // lands in _output.
            Console.SetOut(_output);
            _host.Start();
            _login = (Login)_host.Top;
            _app = (App)Application.Current;
        }

        [Fact]
        public void EmptyNameOrPassword_ShowsItsMessageAndSendsNothing()
        {
            Start();
            _host.Type("txtPass secret");
            _host.Type("OK");
            Assert.Equal(_app.strbinding.strUserNameError + Environment.NewLine, _output.ToString());

            _host.Type("txtUser anna");
            // With no value after the name, Type sets the password to the empty string.
            _host.Type("txtPass");
            _host.Type("OK");
            Assert.EndsWith(Environment.NewLine + _app.strbinding.strUserPasswordError + Environment.NewLine, _output.ToString());

            // no answer came: the login stays open
            Assert.Same(_login, _host.Top);
            Assert.Null(_login.DialogResult);
        }

        [Fact]
        public void RightPassword_SignsInAndSavesTheAccount()
        {
            Start();
            using IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();
            store.DeleteFile("Data.txt");
            int iRaised = 0;
            _login.MessageBoxChange += (sender, e) => iRaised++;

            _host.Type("txtUser anna");
            _host.Type("txtPass secret");
            _host.Type("OK");

            Assert.True(_login.DialogResult);
            Assert.Equal(1, iRaised);
            Assert.Equal(_app.strbinding.strLoginSuccess, _app._AppMessageContent);
            Assert.Equal(_app.strbinding.strLoginSuccess + Environment.NewLine, _output.ToString());
            Assert.IsType<ColorDialog>(_host.Top);
            using StreamReader reader = new StreamReader(store.OpenFile("Data.txt", FileMode.Open));
            // UserName:anna;Password:salt:hash; the password itself is not kept
            string[] astrSaved = reader.ReadLine().Split(';', ':');
            // Splitting on ';' and ':' gives UserName, anna, Password, the salt, the hash and a
            // last empty part from the closing ';', which the check two lines down expects.
            Assert.Equal(new[] { "UserName", "anna", "Password" }, astrSaved[..3]);
            // Recomputes PBKDF2 from the stored salt with SHA-256, 600000 rounds and 32 bytes, so
            // a hash made with other parameters fails.
            Assert.Equal(Convert.FromBase64String(astrSaved[4]), Rfc2898DeriveBytes.Pbkdf2("secret", Convert.FromBase64String(astrSaved[3]), 600000, HashAlgorithmName.SHA256, 32));
            Assert.Equal("", astrSaved[5]);
        }

        [Fact]
        public void WrongPassword_FailsAndAsksForAnotherLogin()
        {
            Start();
            _host.Type("txtUser anna");
            _host.Type("txtPass wrong");
            _host.Type("OK");

            Assert.False(_login.DialogResult);
            Assert.True(_login._bIsNeedResetLogin);
            Assert.Equal(_app.strbinding.strLoginFailed, _app._AppMessageContent);
            Assert.Equal(_app.strbinding.strLoginFailed + Environment.NewLine, _output.ToString());
        }
    }
}
