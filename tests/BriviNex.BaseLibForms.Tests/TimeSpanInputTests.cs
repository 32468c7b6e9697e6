using System;
using BriviNex.BaseLib.Forms.Common;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class TimeSpanInputTests
    {
        [Fact]
        public void NegativeValue_IsRejectedWithAReadableMessage()
        {
            UiThread.Run(() =>
            {
                using var input = new TimeSpanInput();
                input.BeginInit();
                input.EndInit();

                var exception = Assert.Throws<ArgumentOutOfRangeException>(() => input.DoubleValue = -1);
                Assert.Contains("must be greater than or equal to minimum value", exception.Message);
                Assert.DoesNotContain("TimeSpanInput_", exception.Message);
            });
        }
    }
}
