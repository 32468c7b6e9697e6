using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Interface to be implemented by classes that represent the source of browse errors.
    /// </summary>
    internal interface IBrowseErrorsProducer
    {
        /// <summary>
        /// Occurs after browse error occurs.
        /// </summary>
        event EventHandler<BrowseErrorsEventArgs> BrowseErrorsEvent;
    }
}
