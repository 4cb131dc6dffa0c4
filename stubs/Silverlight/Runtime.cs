// Stand-in for the Silverlight runtime: only the types and members that src/ and the parts
// generated from its .xaml call. LoadComponent reads the .xaml at run time; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);

    public class StartupEventArgs : EventArgs
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Carries no OldValue or NewValue here, unlike Silverlight's RoutedPropertyChangedEventArgs,
    /// so ValueChanged handlers cannot read the values from their arguments.
    /// </summary>
    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public event StartupEventHandler Startup;

        // the open child windows, the top one last
        internal readonly List<ChildWindow> Windows = new List<ChildWindow>();

        internal void RaiseStartup()
        {
            Startup(this, new StartupEventArgs());
        }

        // reads "/Assembly;component/File.xaml" into component: each element by its name, the
        // attributes its type has a member for, events hooked to component's handlers
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] strParts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            XElement root = XElement.Load(Assembly.Load(strParts[0]).GetManifestResourceStream(strParts[1]));
            FrameworkElement owner = (FrameworkElement)component;
            foreach (XElement node in root.Descendants())
            {
                // Only tags that name a class of this stub become elements and any other tag is
                // skipped, while Silverlight creates every element type it knows.
                Type type = typeof(Application).Assembly.GetType("System.Windows.Controls." + node.Name.LocalName);
                if (type == null)
                {
                    continue;
                }
                FrameworkElement element = (FrameworkElement)Activator.CreateInstance(type);
                foreach (XAttribute attribute in node.Attributes())
                {
                    string strName = attribute.Name.LocalName;
                    EventInfo ev = type.GetEvent(strName);
                    PropertyInfo property = type.GetProperty(strName);
                    // Of the other attributes, only those whose property is object or IConvertible
                    // are set; the rest, such as a Background brush, are ignored here, while
                    // Silverlight converts them from their text.
                    if (ev != null)
                    {
                        ev.AddEventHandler(element, Delegate.CreateDelegate(ev.EventHandlerType, component, attribute.Value));
                    }
                    else if (property != null && (property.PropertyType == typeof(object) || typeof(IConvertible).IsAssignableFrom(property.PropertyType)))
                    {
                        property.SetValue(element, Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture));
                    }
                }
                // Every element goes flat into the component's Elements, whatever its nesting,
                // while Silverlight builds the nested tree under the root.
                owner.Elements.Add(element);
            }
        }
    }

    public class FrameworkElement
    {
        // the elements that LoadComponent read into this one, in the order of the .xaml
        internal readonly List<FrameworkElement> Elements = new List<FrameworkElement>();

        public string Name { get; set; }

        public object FindName(string name)
        {
            return Elements.Find(element => element.Name == name);
        }
    }

    public static class MessageBox
    {
        // the plug-in shows the text in a box; here it is printed
        public static void Show(string messageText)
        {
            // Returns nothing here, while Silverlight's MessageBox.Show returns a
            // MessageBoxResult.
            Console.WriteLine(messageText);
        }
    }
}

namespace System.Windows.Controls
{
    using System.Windows.Media;

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class ChildWindow : ContentControl
    {
        private bool? _bDialogResult;

        public string Title { get; set; }

        public event EventHandler Closed;

        // setting it closes the window when it is open
        public bool? DialogResult
        {
            get { return _bDialogResult; }
            set
            {
                _bDialogResult = value;
                if (Application.Current.Windows.Remove(this))
                {
                    Closed?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public void Show()
        {
            Application.Current.Windows.Add(this);
        }
    }

    public class Grid : FrameworkElement
    {
    }

    public class StackPanel : FrameworkElement
    {
        public Brush Background { get; set; }
    }

    public class Label : ContentControl
    {
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick()
        {
            Click(this, new RoutedEventArgs());
        }
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class PasswordBox : FrameworkElement
    {
        public string Password { get; set; } = "";
    }

    public class Slider : FrameworkElement
    {
        private double _dValue;

        public double Minimum { get; set; }
        public double Maximum { get; set; } = 1;

        public event RoutedPropertyChangedEventHandler<double> ValueChanged;

        // kept within Minimum..Maximum; ValueChanged only when it changes
        public double Value
        {
            get { return _dValue; }
            set
            {
                double dOld = _dValue;
                _dValue = Math.Min(Math.Max(value, Minimum), Maximum);
                if (_dValue != dOld)
                {
                    ValueChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<double>());
                }
            }
        }
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public override string ToString()
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }
    }

    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}

namespace System.Windows.Media.Animation
{
}

namespace System.Windows.Ink
{
}

namespace System.IO.IsolatedStorage
{
    // Silverlight's store of settings; Login.xaml.cs only takes hold of it
    public sealed class IsolatedStorageSettings
    {
        public static IsolatedStorageSettings ApplicationSettings { get; } = new IsolatedStorageSettings();
    }
}
