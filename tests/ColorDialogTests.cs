/*
 * Drives the ColorDialog through Host. It first cancels the Login that starts on top. It then
 * checks that slider2 moves only the green part, that setCurrentColor sets all three parts, and
 * that OK and Cancel close a dialog with DialogResult true and false.
 */
using System.Windows.Media;
using Plugin;
using Xunit;

namespace TextGif.Tests
{
    public class ColorDialogTests
    {
        [Fact]
        public void Sliders_SetTheirOwnPartAndThePanel_OkAndCancelClose()
        {
            Host host = new Host();
            host.Start();
            // Type finds no element named Cancel, so it clicks the Login's button whose Content is
            // Cancel; after that the ColorDialog becomes Top.
            host.Type("Cancel");
            ColorDialog dialog = (ColorDialog)host.Top;
            AssertColor(dialog, 255, 0, 0);

            host.Type("slider2 128");
            AssertColor(dialog, 255, 128, 0);

            dialog.setCurrentColor(10, 20, 30);
            AssertColor(dialog, 10, 20, 30);

            host.Type("OK");
            Assert.True(dialog.DialogResult);
            Assert.Null(host.Top);

            ColorDialog second = new ColorDialog();
            second.Show();
            host.Type("Cancel");
            Assert.False(second.DialogResult);
            Assert.Null(host.Top);
        }

        /// <summary>
        /// Checks the dialog's three colour fields and the panel's brush against the same values,
        /// so a change that reaches only one of them fails.
        /// </summary>
        private static void AssertColor(ColorDialog dialog, byte r, byte g, byte b)
        {
            Color color = ((SolidColorBrush)dialog.stackPanel1.Background).Color;
            Assert.Equal(new[] { r, g, b }, new[] { dialog._iColorR, dialog._iColorG, dialog._iColorB });
            Assert.Equal(new[] { r, g, b }, new[] { color.R, color.G, color.B });
        }
    }
}
