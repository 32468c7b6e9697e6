using System;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Common;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class ExceptionBoxTests
    {
        [Fact]
        public void ShowOne_ShowsTheExceptionAndItsInnerOneAndLetsTheGridRest()
        {
            var exception = new InvalidOperationException("Outer failure", new ArgumentException("Inner failure"));
            UiThread.Run(() =>
            {
                DataGridView grid = null;
                int ticks = 0, paints = 0, paintsAfterHalfASecond = 0;
                UiThread.WhenFormOpens(form => form.GetType().Name == "ExceptionForm", form =>
                {
                    if (grid == null)
                    {
                        grid = UiThread.Find<DataGridView>(form);
                        grid.Paint += (sender, e) => paints++;
                    }
                    if (++ticks == 5)
                        paintsAfterHalfASecond = paints;
                    if (ticks < 10)
                        return false;
                    Assert.Equal(2, grid.Rows.Count);
                    Assert.True(paints == paintsAfterHalfASecond, $"The grid painted {paints - paintsAfterHalfASecond} more times while nothing changed.");
                    form.Close();
                    return true;
                });
                ExceptionBox.ShowOne(null, exception);
            });
        }
    }
}
