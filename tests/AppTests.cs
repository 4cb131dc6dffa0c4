/*
 * Starting the application through Host leaves two child windows open: the ColorDialog first and
 * the Login after it, on top, because Application.Windows keeps the top window last.
 */
using System.Windows;
using Plugin;
using Xunit;

// every test starts its own App, the one Application.Current
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TextGif.Tests
{
    public class AppTests
    {
        [Fact]
        public void Start_OpensLoginOverColorDialog()
        {
            new Host().Start();

            Assert.Collection(Application.Current.Windows,
                window => Assert.Equal("Color", Assert.IsType<ColorDialog>(window).Title),
                window => Assert.Equal("Login", Assert.IsType<Login>(window).Title));
        }
    }
}
