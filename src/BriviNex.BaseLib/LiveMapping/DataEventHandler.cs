using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>Represents the method that will handle the "<c>Data</c>" events of a <see cref="LiveMapItem"/>.</summary>
    /// <seealso cref="LiveMapItem.Data"/>
    [CLSCompliant(true), ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
    public delegate void DataEventHandler([NotNull] Object sender, [NotNull] DataEventArgs e);
}
