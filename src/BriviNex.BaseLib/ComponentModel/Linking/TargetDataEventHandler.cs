using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Linking
{

/// <summary>
/// Represents a method of the event handler in which access is provided to the target data.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public delegate void TargetDataEventHandler([NotNull] object sender, [NotNull] TargetDataEventArgs e);

/// <summary>
/// Represents a method of the event handler in which access is provided to the target data.
/// </summary>
/// <typeparam name="TData">
/// Type of the data for which the event arguments are given.
/// </typeparam>
[CLSCompliant(false)]
[ComVisible(false)]
public delegate void TargetDataEventHandler<TData>([NotNull] object sender, [NotNull] TargetDataEventArgs<TData> e);

/// <summary>
/// Represents a method of the event handler in which access is provided to the target of data.
/// </summary>
/// <typeparam name="TData">
/// Type of the data for which the event arguments are given.
/// </typeparam>
/// <typeparam name="TTarget">
/// Type of the target.
/// </typeparam>
[CLSCompliant(false)]
[ComVisible(false)]
public delegate void TargetDataEventHandler<TData, TTarget>([NotNull] object sender, [NotNull] TargetDataEventArgs<TData, TTarget> e) where TTarget : class;
}
