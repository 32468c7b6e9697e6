using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using BriviNex.BaseLib.Forms.Common;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class ValueAndTextControlsTests
    {
        public sealed class Pump
        {
            public string Name { get; set; } = "Feed pump";
            public void Start() { }
        }

        [Theory]
        [InlineData("a", "b", "c")]
        [InlineData("a", "", "b")]
        public void Persistence_CollectionValue_ReadsBackEveryItem(params string[] items)
        {
            var persistence = new Persistence("Settings");
            persistence.SetValue("Recent", new List<string>(items));

            var readBack = Persistence.CreateFromXml(persistence.ToXml());

            Assert.True(readBack.GetValue("Recent", out List<string> recent));
            Assert.Equal(items, recent);
        }

        [Fact]
        public void XmlColor_EmptyColor_ReadsBackAsEmpty()
        {
            var serializer = new XmlSerializer(typeof(XmlColor));
            var writer = new StringWriter();
            serializer.Serialize(writer, new XmlColor(Color.Empty));

            var readBack = (XmlColor)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.True(readBack.Color.IsEmpty);
        }

        private static object Field(Control control, string name) =>
            control.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);

        [Theory]
        [InlineData(typeof(ValueWithTypeControl), "5")]
        [InlineData(typeof(ValueWithTypeControl), "abc")]
        [InlineData(typeof(TypedValueControl), "5")]
        [InlineData(typeof(TypedValueControl), "abc")]
        public void SettingNull_AfterTypedText_ClearsTheControl(Type controlType, string text)
        {
            UiThread.Run(() =>
            {
                using var control = (Control)Activator.CreateInstance(controlType);
                var value = controlType.GetProperty("Value");
                var typeBox = (ComboBox)Field(control, "typeCodeComboBox");
                var textBox = (TextBox)Field(control, "valueTextBox");
                typeBox.SelectedIndex = (int)TypeCode.Int32;
                textBox.Text = text;

                value.SetValue(control, null);

                Assert.Null(value.GetValue(control));
                Assert.Equal((int)TypeCode.Empty, typeBox.SelectedIndex);
                Assert.Equal("", textBox.Text);
            });
        }

        [Fact]
        public void MessageControl_DefaultButtonOutsideTheButtonSet_Loads()
        {
            UiThread.Run(() =>
            {
                using var form = new Form();
                var control = MessageControl.Create("Pump stopped.", MessageBoxButtons.OK, MessageBoxDefaultButton.Button3);
                form.Controls.Add(control);
                form.Show();
                UiThread.Pump(100);

                Assert.True(control.Created);
            });
        }

        [Fact]
        public void MemberInput_InvisibleUnusedFilterButtonsSetWhileInitializing_KeepsTheFilter()
        {
            UiThread.Run(() =>
            {
                using var input = new MemberInput();
                input.BeginInit();
                input.InvisibleUnusedFilterButtons = true;
                input.Members = typeof(Pump).GetMembers();
                input.EndInit();

                Assert.Equal(MemberTypes.Property, input.MemberTypeFilter & MemberTypes.Property);
                Assert.Equal(MemberTypes.Method, input.MemberTypeFilter & MemberTypes.Method);
            });
        }
    }
}
