using System;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.TypeConversion;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// Exposing UANodeId through MethodNodeId is what makes this interface non-CLS-compliant;
    /// removing that member would lift the reason.
    /// </summary>
    [CLSCompliant(false)]  // because of the usage of UANodeId
    [ComVisible(true)]
    [Description("The exception that is thrown when an OPC UA method result (output argument) is not valid.")]
    [Guid("98B7AE16-7B8E-4868-934A-B5BB38AD0485")]
    [InterfaceKind(ComInterfaceKind.DualInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_UAResultException))]
    public interface _UAMethodResultException
    {
        #region Object

        /// <summary>
        /// The Object members are redeclared here so COM clients of the dual interface can call
        /// them; managed code reaches the same members through System.Object.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Takes any object, including null, as the managed Equals does.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Kept alongside Equals so COM clients see a matching pair.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Returns the managed Type, which COM scripting clients can only use through late binding.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary>
        ///   The display string for the current object.</summary>
        /// <remarks>
        ///   <para>
        ///     This overrides the default DispId(0), which is usually ToString().</para>
        /// </remarks>
        [DispId(0)]  // override
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        #endregion // Object

        #region Exception

        /// <summary>
        /// Read-only, as on System.Exception; the text is fixed when the exception is created.
        /// </summary>
        [CanBeNull]
        string Message { [Description("Gets a message that describes the current exception.")] get; }

        // [Data] -- ommitted, uses either keys or sets instance XML-serializable properties
        // [DataCount] -- ommitted, uses either keys or sets instance XML-serializable properties

        [CanBeNull]
        string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }

        /// <summary>
        /// Settable, unlike Message, so a caller may attach a help link after the exception is
        /// created.
        /// </summary>
        [CanBeNull]
        string HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }

        /// <summary>
        /// Settable, so a caller may name the failing application or object after creation.
        /// </summary>
        [CanBeNull]
        string Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }

        /// <summary>
        /// Null when this exception was not caused by another one.
        /// </summary>
        [CanBeNull]
        Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }

        /// <summary>
        /// Exposes a reflection type, which is usable from COM only through late binding.
        /// </summary>
        [CanBeNull]
        System.Reflection.MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }

        // [IsVisible] -- omitted, not very useful

        // SetObjectData -- omitted, use "Message" instead

        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        Exception GetBaseException();

        /// <summary>
        /// Excluded from VBScript but kept for ECMAScript and JScript, which need it.
        /// </summary>
        [VBScriptCompatible(false)]  // ECMAScript and JScript need this
        [Description("Sets the SerializationInfo with information about the exception.")]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

        #endregion // Exception

        #region OpcResultException

        // [ResultCode] -- omitted

        #endregion // OpcResultException

        #region UAResultException

        // [AttributeResultExceptions] -- omitted, doesn't fit the "Result" pattern

        // [AttributeFailedValueResultExceptions] -- omitted, doesn't fit the "Result" pattern

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UANodeId MethodNodeId { [Description("Gets the method that provided the invalid result.")] get; }

        /// <summary>
        /// Position of the offending output argument within the method's output arguments.
        /// </summary>
        int ArgumentIndex { [Description("Gets the index of the argument that causes this exception.")] get; }

        #endregion // UAResultException

    }
}
