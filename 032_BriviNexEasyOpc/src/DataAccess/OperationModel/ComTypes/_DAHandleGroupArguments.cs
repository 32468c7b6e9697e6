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
/// Holds an integer handle, and OPC group parameters, as arguments to some operation.
/// </summary>
[Description("Holds an integer handle, and OPC group parameters, as arguments to some operation.")]
[Guid("B995E390-8614-4BE8-A4C1-134609EA4A50")]
[ComVisible(true)]
[CLSCompliant(false)]
[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
[MembersFrom(typeof(_HandleArguments))]
[ContractClass(typeof(DAHandleGroupArgumentsContract))]
[InterfaceKind(ComInterfaceKind.EventSinkCompatible)]
public interface _DAHandleGroupArguments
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
    /// Arbitrary object associated with the handle.
    /// </summary>
    [CanBeNull]
    object State { [Description("An arbitrary object associated with the Handle.")] get; set; }

    /// <summary>
    /// Sets an arbitrary object associated with the operation.
    /// </summary>
    /// <param name="state">An arbitrary object to associate.</param>
    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object state);

    /// <summary>
    /// Integer handle that is used as an argument to the operation.
    /// </summary>
    int Handle { [Description("Gets or sets the integer handle that is an argument to the operation.")] get; set; }

    /// <summary>
    /// OPC group parameters.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    DAGroupParameters GroupParameters { [Description("Gets or sets the OPC group parameters that are an argument to the operation.")] get; set; }
}
}
