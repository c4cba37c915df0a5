using System;
using System.IO;
using System.Windows.Forms;
using GaldaDex.IntelliControl.Utilities;
using Xunit;

namespace eSecurity.Tests
{
    /// <summary>
    /// Covers cloning, saving, loading and code output for a WinForms component.
    /// </summary>
    public class CodeDomSerializationHelperTests
    {
        [Fact]
        public void CloneComponent_CopiesTextAndWidth()
        {
            Button button = new Button { Text = "OK", Width = 120 };
            Button copy = (Button)CodeDomSerializationHelper.CloneComponent(button);
            // The clone is a new object that carries the same property values.
            Assert.NotSame(button, copy);
            Assert.Equal("OK", copy.Text);
            Assert.Equal(120, copy.Width);
        }

        [Fact]
        public void SaveThenLoad_GivesTheSameButton()
        {
            MemoryStream stream = new MemoryStream();
            CodeDomSerializationHelper.SaveComponent(new Button { Text = "OK", Width = 120 }, stream);
            // Writing left the position at the end of the data, so the stream is rewound before
            // loading.
            stream.Position = 0;
            Button loaded = (Button)CodeDomSerializationHelper.LoadComponent(stream);
            Assert.Equal("OK", loaded.Text);
            Assert.Equal(120, loaded.Width);
        }

        [Fact]
        public void GetCode_PrintsTextAndLeavesItAsItWas()
        {
            Button button = new Button { Text = "OK" };
            // The generated code holds the Text assignment, and the button is not changed by
            // producing it.
            Assert.Contains(".Text = \"OK\";", CodeDomSerializationHelper.GetCode(button));
            Assert.Equal("OK", button.Text);

            // A component of another container goes back to it, under its name.
            var container = new System.ComponentModel.Container();
            container.Add(button, "okButton");
            // Producing code must not leave the button sited in some other container.
            CodeDomSerializationHelper.GetCode(button);
            Assert.Same(container, button.Site.Container);
            Assert.Equal("okButton", button.Site.Name);
        }

        [Fact]
        public void NullComponent_Throws()
        {
            // All three entry points reject a null component.
            Assert.Throws<ArgumentNullException>(() => CodeDomSerializationHelper.CloneComponent(null));
            Assert.Throws<ArgumentNullException>(() => CodeDomSerializationHelper.SaveComponent(null, new MemoryStream()));
            Assert.Throws<ArgumentNullException>(() => CodeDomSerializationHelper.GetCode(null));
        }
    }
}
