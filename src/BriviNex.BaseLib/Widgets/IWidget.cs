/*
 * Declares the .NET-side widget contract, which is also a WCF service contract that requires
 * sessions, and it exposes only the custom reference string.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ServiceModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Widgets;

/// <summary>
/// A portable component.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Description("A portable component.")]
[ServiceContract(Namespace = "http://schemas.datacontract.org/2004/07/BriviNex.BaseLib.Widgets", SessionMode = SessionMode.Required)]
public interface IWidget
{
    #region Properties

    /// <summary>
    /// Both accessors are WCF operations. The getter is annotated to throw nothing, and the setter
    /// is annotated to throw ArgumentNullException. InvalidValue records null as a rejected value,
    /// unlike the COM _Widget setter, whose parameter may be null.
    /// </summary>
    [Browsable(false)] // We do not want to see it on PropertyGrid
    [EditorBrowsable(EditorBrowsableState.Advanced)] // In IntelliSense, displayed only in Advanced mode
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    string CustomReference { [OperationContract] [ThrowsNothing] get; [Throws(typeof(ArgumentNullException))] [OperationContract] set; }

    #endregion
}
