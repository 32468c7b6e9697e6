using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>Represents the method that will handle typed "<c>Data</c>" events of a <see cref="LiveMapItem"/>(TTarget).</summary>
    /// <typeparam name="TData">The type of the data.</typeparam>
    /// <typeparam name="TTarget">The type of the target.</typeparam>
    /// <seealso cref="LiveMapItem.Data"/>
    [CLSCompliant(false), ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
    public delegate void DataEventHandler<TData, TTarget>([NotNull] Object sender, [NotNull] DataEventArgs<TData, TTarget> e)
        where TTarget : class;
}
