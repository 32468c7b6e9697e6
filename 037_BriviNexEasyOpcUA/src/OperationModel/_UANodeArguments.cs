using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Interface that declares default methods and properties of an object holding all arguments needed to specify a node
    /// in an OPC-UA server.
    /// </summary>
    [ComVisible(true), Guid("967B94A7-9081-4F7F-A66F-66C4C52BB55F")]
    [InterfaceKind(ComInterfaceKind.ObjectModel)]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    [Description("Holds all arguments needed to specify a node in an OPC-UA server.")]
    [MembersFrom(typeof(_OperationArguments))]
    public interface _UANodeArguments
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [CanBeNull, Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [CanBeNull, Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary>
        /// For internal use only: The default method name.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }


        /// <summary>
        /// An arbitrary object associated with the operation.
        /// </summary>
        [CanBeNull]
        object State { [Description("An arbitrary object associated with the operation.")] get; set; }

        /// <summary>
        /// Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly,
        /// its URL string).
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        UAEndpointDescriptor EndpointDescriptor { [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; set; }

        /// <summary>
        /// A descriptor of a node in a server's address space.
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        UANodeDescriptor NodeDescriptor { [Description("A descriptor of a node in a server's address space.")] get; set; }
    }
}
