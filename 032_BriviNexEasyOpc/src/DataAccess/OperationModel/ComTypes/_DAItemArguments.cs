using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{

/// <summary>
/// Holds an OPC server and item descriptor, as arguments to some operation.
/// </summary>
[Description("Holds an OPC server and item descriptor, as arguments to some operation.")]
[Guid("A068C3C0-75AB-475C-A3F5-08FE98D5CB92")]
[ComVisible(true)]
[CLSCompliant(false)]
[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
[MembersFrom(typeof(_OperationArguments))]
[ContractClass(typeof(DAItemArgumentsContract))]
[InterfaceKind(ComInterfaceKind.EventSinkCompatible)]
public interface _DAItemArguments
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
    /// OPC server descriptor that determines the OPC server to connect to.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    ServerDescriptor ServerDescriptor { [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")] get; set; }

    /// <summary>
    /// OPC item descriptor.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    DAItemDescriptor ItemDescriptor { [Description("Gets or sets the OPC item descriptor that is an argument to the operation.")] get; set; }
}

}
