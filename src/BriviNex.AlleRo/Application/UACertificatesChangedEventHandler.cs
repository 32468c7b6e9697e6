// This is a generated file! Please edit the source only.

using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

// ReSharper disable InconsistentNaming


namespace BriviNex.EasyOpc.UA.Application
{

/// <summary>
/// Represents the method that will handle the event raised when certificates change.
/// </summary>
/// <param name="sender">The source of the event.</param>
/// <param name="e">A <see cref="UACertificatesChangedEventArgs"/> instance that contains the event data.</param>
[CLSCompliant(true)]
[ComVisible(false)]
public delegate void UACertificatesChangedEventHandler(
	[NotNull] object sender,
	[NotNull] UACertificatesChangedEventArgs e);

}  // namespace BriviNex.EasyOpc.UA.Application
