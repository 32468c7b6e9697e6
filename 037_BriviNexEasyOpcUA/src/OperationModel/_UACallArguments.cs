using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Interface that declares default methods and properties of an object holding all arguments needed to call a method
    /// in an OPC-UA server.
    /// </summary>
    [ComVisible(true), Guid("06EECC23-3211-48FB-B2AC-8C40396703B5")]
    [InterfaceKind(ComInterfaceKind.ObjectModel)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [CLSCompliant(false)]
    [Description("Holds all arguments needed to call a method in an OPC-UA server.")]
    [MembersFrom(typeof(_UANodeArguments))]
    public interface _UACallArguments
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

        /// <summary>
        /// Array of input arguments to the method call. The number of arguments and their types must conform to the method's requirements.
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] InputArguments
        {
            // Never null: a null assignment is declared invalid with ArgumentNullException, so
            // callers with no arguments pass an empty array instead. The count and element types
            // must match what the method node expects.
            [Description("Array of input arguments to the method call. The number of arguments and their types must conform to the method's requirements.")]
            get;
            // This setter is marked not VB6-compatible, while SetInputArguments takes the same
            // array by reference without that mark, so clients on that side assign the arguments
            // through the method rather than through this property.
            [VB6Compatible(false)]
            set;
        }

        /// <summary>
        /// Specifies the type codes that should be used when passing the input arguments to the server.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] InputTypeCodes
        {
            // May be null, unlike InputArguments. This is one of three parallel ways to state
            // argument types, next to InputTypeFullNames and InputTypes.
            [Description("Specifies the type codes that should be used when passing the input arguments to the server.")]
            get;
            // Like the other array setters, this one is kept away from VB6 clients, and
            // SetInputTypeCodes is the by-reference alternative for them.
            [VB6Compatible(false)]
            set;
        }

        /// <summary>
        /// The fully qualified names of the input argument types.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] InputTypeFullNames
        {
            // May be null. Although the setter method takes string[], the property is typed
            // object[] so that it surfaces to COM as a plain variant array.
            [Description("The fully qualified names of the input argument types.")]
            get;
            // Also kept away from VB6 clients. The matching SetInputTypeFullNames takes a string
            // array and is itself marked not VBScript-compatible, so neither route is declared for
            // every scripting client.
            [VB6Compatible(false)]
            set;
        }

        /// <summary>
        /// Specifies the types that should be used when passing the input arguments to the server.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] InputTypes
        {
            // May be null. The property is typed object[] rather than Type[], which keeps the COM
            // signature the same as the sibling type properties.
            [Description("Specifies the types that should be used when passing the input arguments to the server.")]
            get;
            // Kept away from VB6 clients. SetInputTypes takes a Type array and is marked not
            // VBScript-compatible, so scripting clients that lack both routes are left with
            // InputTypeCodes or InputTypeFullNames.
            [VB6Compatible(false)]
            set;
        }

        /// <summary>
        /// Method Node Id. Identifies the method node in OPC server's address space.
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        UANodeDescriptor MethodNodeDescriptor { [Description("Method Node Id. Identifies the method node in OPC server's address space.")] get; set; }


        /// <summary>
        /// Array of input arguments to the method call. The number of arguments and their types must conform to the method's requirements.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        [Description("Array of input arguments to the method call. The number of arguments and their types must conform to the method's requirements.")]
        void SetInputArguments([NotNull] ref object[] inputArguments);

        /// <summary>
        /// Specifies the type codes that should be used when passing the input arguments to the server.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        [Description("Specifies the type codes that should be used when passing the input arguments to the server.")]
        void SetInputTypeCodes([CanBeNull] ref object[] inputTypeCodes);

        /// <summary>
        /// The fully qualified names of the input argument types.
        /// </summary>
        [VBScriptCompatible(false)]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        [Description("The fully qualified names of the input argument types.")]
        void SetInputTypeFullNames([CanBeNull] ref string[] inputTypeFullNames);

        /// <summary>
        /// Specifies the types that should be used when passing the input arguments to the server.
        /// </summary>
        [VBScriptCompatible(false)]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        [Description("Specifies the types that should be used when passing the input arguments to the server.")]
        void SetInputTypes([CanBeNull] ref Type[] inputTypes);
    }
}
