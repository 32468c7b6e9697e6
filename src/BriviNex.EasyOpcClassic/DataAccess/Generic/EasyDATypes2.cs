using System.Runtime.InteropServices;
using JetBrains.Annotations;

// ReSharper disable UnusedTypeParameter

namespace BriviNex.EasyOpc.DataAccess.Generic
{
// Type arguments seem to be necessary for the documentation generator to include the delegates.

/// <summary>
/// Represents the method that will handle the <see cref="EasyGenericDAItem{TValue}.Changed"/> or the
/// <see cref="EasyGenericDAItem{TValue}.Refreshed"/> event.
/// </summary>
[ComVisible(false)]
public delegate void EasyDAItemChangedEventHandler<TValue>([NotNull] object sender,
	[NotNull] EasyDAItemChangedEventArgs<TValue> e);
}
