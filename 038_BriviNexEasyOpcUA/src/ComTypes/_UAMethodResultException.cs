/*
 * Declares the COM-visible face of the exception raised when an output argument returned by an OPC
 * UA method call is not valid. COM clients see only interface members, so the standard
 * System.Exception members are repeated here: message, stack trace, inner exception, help link,
 * source and target site. Two further members name the method and the output argument at fault.
 * The interface is dual, so both early-bound and script clients can use it, except GetObjectData,
 * which is marked as not VBScript compatible.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

#endregion

// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// The exception that is thrown when an OPC UA method result (output argument) is invalid.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("The exception that is thrown when an OPC UA method result (output argument) is not valid.")]
    [Guid("98B7AE16-7B8E-4868-934A-B5BB38AD0485")]
    [InterfaceKind(ComInterfaceKind.Wrapper)]
    [MembersFrom(typeof(_Exception))]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    // ReSharper disable once InconsistentNaming
    [ContractClass(typeof(UAMethodResultExceptionContract))]
    public interface _UAMethodResultException
    {
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [CanBeNull]
        string Message
        {
            [Description("Gets a message that describes the current exception.")]
            get;
        }

        [CanBeNull]
        string StackTrace
        {
            [Description("Gets a string representation of the immediate frames on the call stack.")]
            get;
        }

        /// <summary>
        /// HelpLink and Source are settable through this interface, while Message, StackTrace,
        /// InnerException and TargetSite are read-only.
        /// </summary>
        [CanBeNull]
        string HelpLink
        {
            [Description("Gets or sets a link to the help file associated with this exception.")]
            get;
            set;
        }

        [CanBeNull]
        string Source
        {
            [Description("Gets or sets the name of the application or the object that causes the error.")]
            get;
            set;
        }

        /// <summary>
        /// Null when this exception was raised directly rather than wrapping another one.
        /// </summary>
        [CanBeNull]
        Exception InnerException
        {
            [Description("Gets the Exception instance that caused the current exception.")]
            get;
        }

        [CanBeNull]
        MethodBase TargetSite
        {
            [Description("Gets the method that throws the current exception.")]
            get;
        }

        /// <summary>
        /// Lets COM clients reach the root cause without walking InnerException themselves.
        /// </summary>
        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Exception GetBaseException();

        /// <summary>
        /// Marked SecurityCritical, as System.Exception.GetObjectData is, so security-transparent
        /// code cannot call it. It takes a StreamingContext value type and is flagged as not usable
        /// from VBScript.
        /// </summary>
        [Description("Sets the SerializationInfo with information about the exception.")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

        /// <summary>
        /// Identifies the method node whose call produced the invalid result. It is annotated never
        /// null.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UANodeId MethodNodeId
        {
            [Description("Gets the method that provided the invalid result.")]
            get;
        }

        /// <summary>
        /// Together with MethodNodeId, locates the offending output argument among that method's
        /// outputs.
        /// </summary>
        int ArgumentIndex
        {
            [Description("Gets the index of the argument that causes this exception.")]
            get;
        }
    }
}
