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
                int ticks = 0, paints = 0, paintsAtLastTick = 0, quietTicks = 0, paintsAtRest = -1;
                var shown = System.Diagnostics.Stopwatch.StartNew();
                UiThread.WhenFormOpens(form => form.GetType().Name == "ExceptionForm", form =>
                {
                    if (grid == null)
                    {
                        grid = UiThread.Find<DataGridView>(form);
                        grid.Paint += (sender, e) => paints++;
                        // A paint of the grid is due even if its first one came before this handler.
                        grid.Invalidate();
                    }
                    // On a loaded machine the form's first layout and paints can come late: counting starts once
                    // the grid has painted and then stayed unpainted for 5 ticks in a row, and a grid that
                    // never comes to rest fails here.
                    if (paintsAtRest < 0)
                    {
                        quietTicks = paints > 0 && paints == paintsAtLastTick ? quietTicks + 1 : 0;
                        paintsAtLastTick = paints;
                        Assert.True(shown.Elapsed.TotalSeconds < 20, $"The grid never came to rest: it painted {paints} times.");
                        if (quietTicks < 5)
                            return false;
                        paintsAtRest = paints;
                    }
                    if (++ticks < 5)
                        return false;
                    Assert.Equal(2, grid.Rows.Count);
                    Assert.True(paints == paintsAtRest, $"The grid painted {paints - paintsAtRest} more times while nothing changed.");
                    form.Close();
                    return true;
                });
                ExceptionBox.ShowOne(null, exception);
            });
        }
    }
}
