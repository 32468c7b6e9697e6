using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{

/// <summary>
/// Holds an OPC server, OPC node and OPC property descriptors, as arguments to some operation.
/// </summary>
[Description("Holds an OPC server, OPC node and OPC property descriptors, as arguments to some operation.")]
[Guid("AA0109CF-2A43-43E5-81DB-D0442B0B186E")]
[ComVisible(true)]
[CLSCompliant(false)]
[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
[MembersFrom(typeof(_OperationArguments))]
[ContractClass(typeof(DAPropertyArgumentsContract))]
[InterfaceKind(ComInterfaceKind.EventSinkCompatible)]
#pragma warning disable 618
public interface _DAPropertyArguments
#pragma warning restore 618
{
    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
    [Description("Gets the Type of the current instance.")]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [DispId(0)]
    [CanBeNull]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// Arbitrary object associated with the operation.
    /// </summary>
    [CanBeNull]
    object State { [Description("An arbitrary object associated with the operation.")] get; set; }

    /// <summary>
    /// Sets an arbitrary object associated with the operation.
    /// </summary>
    /// <param name="state">An arbitrary object to associate.</param>
    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object state);

    /// <summary>
    /// OPC node descriptor.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
#pragma warning disable 618
    DANodeDescriptor NodeDescriptor { [Description("Gets or sets the OPC node descriptor that is an argument to the operation.")] get; set; }
#pragma warning restore 618

    /// <summary>
    /// OPC server descriptor that determines the OPC server to connect to.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    ServerDescriptor ServerDescriptor { [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")] get; set; }

    /// <summary>
    /// OPC property descriptor.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    DAPropertyDescriptor PropertyDescriptor { [Description("Gets or sets the OPC property descriptor that is an argument to the operation.")] get; set; }
}
}
