using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Widgets
{
    /// <summary>
    /// Provides data for an event indicating if the event handler has handled the event.
    /// </summary>
    #region Attributes

    [CLSCompliant(true), ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    #endregion
    public class ProcessedEventArgs : HandledEventArgs
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public ProcessedEventArgs()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="eventArgs">Source event arguments.</param>
        public ProcessedEventArgs([NotNull] ProcessedEventArgs eventArgs)
        {
            // A null source is rejected before Handled is read from it.
            Always.RequiresNotNull(eventArgs, nameof(eventArgs));

            // Copy all fields.
            Handled = eventArgs.Handled;
        }

        #endregion

        #region Overriden public instance methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Only Handled is shown, because it is the only state this class carries.
            return $"{nameof(Handled)}: {Handled}";
        }

        #endregion
    }
}
