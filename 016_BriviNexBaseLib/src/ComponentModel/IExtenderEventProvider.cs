using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Represents a proxy providing events to extendees.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IExtenderEventProvider
    {
        /// <summary>
        /// Tests the ability of the proxy object to provide events to a specified object.
        /// </summary>
        /// <param name="extendee">The object to get the events for.</param>
        /// <returns>
        /// <b>true</b> when the particular extendee is supported, otherwise <b>false</b>.
        /// </returns>
        bool CanExtend([NotNull] object extendee);
    }
}
