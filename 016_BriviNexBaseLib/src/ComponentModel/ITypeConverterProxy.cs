using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{

    /// <summary>
    /// Represents a proxy for a type converter.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface ITypeConverterProxy
    {
        /// <summary>
        /// Gets the type of the type converter used internally by this type converter proxy.
        /// </summary>
        /// <value>
        /// The type converter.
        /// </value>
        [CanBeNull]
        Type TypeConverter { get; }
    }
}
