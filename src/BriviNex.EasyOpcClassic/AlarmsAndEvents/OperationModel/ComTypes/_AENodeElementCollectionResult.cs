/*
 * Declares the COM-visible interface through which COM clients read the result of browsing an
 * OPC-A&E server's address space for node elements. No base interface is declared. Instead it
 * repeats, region by region, the members of System.Object, of the general operation result and of
 * the value result, and ends with a Value typed as AENodeElementCollection. Because the interface
 * is IUnknown-based, its vtable follows declaration order, so inserting, removing or reordering
 * members breaks COM clients that were built against it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using Object = System.Object;
using String = System.String;
using Type = System.Type;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
    /// <summary>
    /// The fixed Guid is the interface's COM identity; changing it stops existing clients and
    /// registrations from finding the interface.
    /// </summary>
    [PublicAPI]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Holds result of a Browse operation, i.e. the node elements obtained by browsing a node in OPC-A&E Server's address space.")]
    [Guid("38BD9039-5C18-4C15-96F5-F6114C53E477")]
    [InterfaceKind(ComInterfaceKind.Class)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_ValueResult))]
    public interface _AENodeElementCollectionResult
    {
        #region Selected members of System.Object
        /// <summary>
        /// These are declared with new because C# member lookup on an interface also sees
        /// System.Object's members; listing them here puts ToString, Equals, GetHashCode and
        /// GetType into the COM interface itself.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new String ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        new Boolean Equals([CanBeNull] Object obj);

        [Description("Returns a hash code for the current object.")]
        new Int32 GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [ThrowsNothing]
        new Type GetType();
        #endregion

        #region Informative members inherited from System.Object

        /// <summary>
        /// DispId 0 is the id COM reserves for an object's default member, so a client that asks
        /// for the object's default value gets this string, which ImplementedThrough ties to
        /// Object.ToString.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(Object), nameof(ToString))]
        [CanBeNull]
        String DisplayString { [Description("The display string for the current object.")] get; }
        #endregion

        #region Selected members of BriviNex.BaseLib.OperationModel.ComTypes._OperationResult
        /// <summary>
        /// COM has no overloading, so the type library exporter gives each extra ToString overload
        /// its own decorated name.
        /// </summary>
        [Description("Formats the value of the current instance using the specified format.")]
        [NotNull]
        [VBScriptCompatible(false)]
        String ToString([CanBeNull] String format, [CanBeNull] IFormatProvider formatProvider);

        [Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
        [NotNull]
        String ToString([CanBeNull] String format);

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        Object Clone();

        /// <summary>
        /// The collection is declared never null and free of null entries, and assigning null is
        /// marked invalid, paired with ArgumentNullException.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

        new Int32 DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        String DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }

        [CanBeNull]
        String ErrorId { [Description("Gets or sets the error ID of the error.")] get; set; }

        [CanBeNull]
        String ErrorMessage { [Description("Gets or sets a message that describes the current exception.")] get; set; }

        /// <summary>
        /// ErrorMessageBrief is NotNull although ErrorMessage may be null, so a client can show it
        /// without a null check.
        /// </summary>
        [NotNull]
        String ErrorMessageBrief { [Description("The first line of the error message.")] get; }

        [CanBeNull]
        Exception Exception { [Description("Gets or sets the information about the reason of the failure of the operation.")] get; set; }

        [NotNull]
        [ElementsNotNull]
        NormalizedExceptionCollection NormalizedDiagnostics { [Description("A normalized Diagnostics collection.")] get; }

        [CanBeNull]
        NormalizedException NormalizedException { [Description("A normalized Exception object, or null if there was no error.")] get; }

        [CanBeNull]
        Object State { [Description("Gets or sets the arbitrary object associated with the operation.")] get; set; }

        Boolean Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

        /// <summary>
        /// Unlike Clone, which returns Object, this copy is declared as the base OperationResult
        /// type rather than this result's own type.
        /// </summary>
        [Description("Creates a new object that is a memberwise copy of the current instance.")]
        [NotNull]
        OperationResult MemberwiseClone();

        [Description("Sets an arbitrary object associated with the operation.")]
        void SetState([CanBeNull] Object state);

        [Description("Throws Exception if it is not a null reference.")]
        new void ThrowIfFailed();


        [CanBeNull]
        Object RegularizedValue { [Description("Gets a regularized Object value that is a successful result of the operation.")] get; }
        #endregion


        #region Selected members of BriviNex.BaseLib.OperationModel.ComTypes._ValueResult
        /// <summary>
        /// Value is CanBeNull yet ElementsNotNull: the collection itself may be absent, but when
        /// present none of its node elements is null.
        /// </summary>
        [CanBeNull]
        [ElementsNotNull]
        AENodeElementCollection Value { [Description("Gets or sets a value that is a successful result of the operation.")] get; set; }

        [CanBeNull]
        new Type ValueType { [Description("Returns the type of the Value, or null if there is no value.")] get; }

        /// <summary>
        /// SetValue takes an untyped Object, unlike the typed Value setter above, which takes an
        /// AENodeElementCollection.
        /// </summary>
        [Description("Sets a generic Object value that is a successful result of the operation.")]
        void SetValue([CanBeNull] Object value);
        #endregion
    }
}
