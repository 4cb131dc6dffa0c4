// Stand-in for the Silverlight browser plug-in: creates the application class that the project
// names in SilverlightAppEntry, raises Startup, then stands in for screen and mouse on the console:
// it prints the top open ChildWindow and reads typed lines. It stands in for the UI thread too:
// what is posted to it runs on the thread that reads the input.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Plugin
{
    public class Host : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private int _iPending;

        public static void Main()
        {
            Host host = new Host();
            host.Start();
            while (host.Top != null)
            {
                host.Print();
                string strLine = Console.ReadLine();
                if (strLine == null)
                {
                    break;
                }
                host.Type(strLine);
            }
        }

        internal ChildWindow Top
        {
            get { return Application.Current.Windows.LastOrDefault(); }
        }

        internal void Start()
        {
            SetSynchronizationContext(this);
            Assembly assembly = typeof(Host).Assembly;
            string strEntry = assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "SilverlightAppEntry").Value;
            Application app = (Application)Activator.CreateInstance(assembly.GetType(strEntry));
            app.RaiseStartup();
            Pump();
        }

        // "NAME VALUE" sets a slider, text box or password box; a button's name or Content clicks it
        internal void Type(string strLine)
        {
            strLine = strLine.Trim();
            string[] strParts = strLine.Split(' ', 2);
            string strValue = strParts.Length > 1 ? strParts[1] : "";
            object target = Top.FindName(strParts[0]);
            if (target is Slider slider && double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out double dValue))
            {
                slider.Value = dValue;
            }
            else if (target is TextBox textBox)
            {
                textBox.Text = strValue;
            }
            else if (target is PasswordBox passwordBox)
            {
                passwordBox.Password = strValue;
            }
            else
            {
                Button button = target as Button ?? Top.Elements.OfType<Button>().FirstOrDefault(b => Equals(b.Content, strLine));
                if (button == null)
                {
                    Console.WriteLine("? type NAME VALUE, or a button");
                    return;
                }
                button.OnClick();
            }
            Pump();
        }

        // the top window as text: its title, then each element's name and state
        internal void Print()
        {
            Console.WriteLine("== " + Top.Title + " ==");
            foreach (FrameworkElement element in Top.Elements)
            {
                object state = element switch
                {
                    Slider slider => slider.Value,
                    TextBox textBox => textBox.Text,
                    PasswordBox passwordBox => new string('*', passwordBox.Password.Length),
                    StackPanel panel => (panel.Background as SolidColorBrush)?.Color,
                    Button button => "[" + button.Content + "]",
                    ContentControl control => control.Content,
                    _ => null
                };
                if (state != null)
                {
                    Console.WriteLine("  {0} {1}", element.Name, state);
                }
            }
        }

        // runs what is posted until no operation is pending, as the UI thread would
        internal void Pump()
        {
            while (Volatile.Read(ref _iPending) > 0 || _queue.Count > 0)
            {
                _queue.Take()();
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Add(() => d(state));
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref _iPending);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref _iPending);
        }
    }
}
