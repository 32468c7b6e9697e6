using System.Windows.Forms;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.LiveBinding;
using Xunit;

namespace BriviNex.BaseLibComponents.Tests
{
    public class PointBinderTests
    {
        [Fact]
        public void SubscribedPointValueGoesToTheBoundControlProperty()
        {
            var source = new PointSource();
            source.SetValue("Temperature", 21.5);
            using (var label = new Label())
            using (var binder = new PointBinder { Connectivity = source })
            {
                var binding = new PointBinding("Temperature", new ValueParameters(), null, new ValueParameters())
                {
                    ArgumentsPath = "Value",
                    ValueTarget = new ValueTarget(label, "Text", null),
                };
                binder.Bind(binding);
                binder.Online = true;
                Assert.Equal("21.5", label.Text);

                source.SetValue("Temperature", 22.0);
                Assert.Equal("22", label.Text);
            }
        }
    }
}
