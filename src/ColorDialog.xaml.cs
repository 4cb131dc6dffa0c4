/*
 * Lets the user pick an opaque RGB color with three sliders and shows it live as the background of
 * stackPanel1. The chosen channels are kept in three public byte fields that a caller can read
 * after the dialog closes. The constructor starts at pure red. Each slider change writes one
 * channel and repaints through setCurrentColor. OK and Cancel only set DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace TextGif
{
    public partial class ColorDialog : ChildWindow
    {
        public byte _iColorR;
        public byte _iColorG;
        public byte _iColorB;

        //Standard Constructor
        public ColorDialog()
        {
            InitializeComponent();
            this.Title = (Application.Current as App).strbinding.strColor;
            
            R = 255;
            G = 0;
            B = 0;
            // Setting the slider values here raises slider_ValueChanged, which is how the three
            // channel fields stay in step with the sliders.
            setCurrentColor(R, G, B);
        
        }//end constructor

        //Method to set Slider Values
        public void setCurrentColor(byte R, byte G, byte B)
        {
            slider1.Value = R;
            slider3.Value = B;
            slider2.Value = G;
          
            //Set Panel
            System.Windows.Media.Color c = new Color();
            c.R = R;
            c.G = G;
            c.B = B;
            // A new Color starts with alpha 0, which is fully transparent, so alpha is forced to
            // 255 to make the preview visible.
            c.A = 255;

            SolidColorBrush brush = new SolidColorBrush(c);
            stackPanel1.Background = brush;

        }//end Method

        //Property for the RGB Colors
        private byte R
        {
            set { _iColorR = value; }get { return _iColorR; }
        }
        private byte G
        {
            set { _iColorG = value; }get { return _iColorG; }
        }
        private byte B
        {
            set { _iColorB = value; }
            get { return _iColorB; }
        }


        //Methods associated with OK and Cancel
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        //Handles change in Sliders
        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)//on change slide bar event
        {
            // Change events that arrive before stackPanel1 exists are ignored, so the repaint
            // never touches a missing panel.
            if (stackPanel1 != null)
            {
                // The mapping is slider1 to red, slider2 to green and slider3 to blue.
                if (sender == slider1)
                {
                    // Convert.ToByte rounds the slider's double value to the nearest whole number,
                    // for example 127.6 becomes 128.
                    R = Convert.ToByte(slider1.Value);
                }
                else if (sender == slider2)
                {
                    G = Convert.ToByte(slider2.Value);
                }
                else if (sender == slider3)
                {
                    B = Convert.ToByte(slider3.Value);
                }
                setCurrentColor(R, G, B);
            }
        }
    }//end partial class
}//end namespace
