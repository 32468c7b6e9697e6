using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Console
{
    /// <summary>
    /// A disposable class to use <see cref="System.Console.ForegroundColor">Console.ForegroundColor</see> that resets the color back to the original one.
    /// </summary>
    [CLSCompliant(true)]

    [ComVisible(false)]
    public sealed class ForegroundColor : IDisposable
    {
        /// <summary>
        /// Holds the color current at construction; Dispose restores it.
        /// </summary>
        private readonly ConsoleColor _saveColor;

        /// <summary>
        /// Wraps <see cref="System.Console.ForegroundColor">Console.ForegroundColor</see> property. In addition to setting the property,
        /// also stores the current value, to be reset later upon <see cref="Dispose">Dispose</see>.
        /// </summary>
        public ForegroundColor(ConsoleColor color)
        {
            // Read before the assignment below; reversed, the new color would be saved and Dispose
            // would not undo it.
            _saveColor = System.Console.ForegroundColor;
            System.Console.ForegroundColor = color;
        }

        public void Dispose()
        {
            // Nested instances end at the original color only when disposed in reverse order.
            System.Console.ForegroundColor = _saveColor;
        }
    }
}
