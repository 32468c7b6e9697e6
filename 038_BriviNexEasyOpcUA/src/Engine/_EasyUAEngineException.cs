using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    ///   An exception specific to the <see cref="EasyUAClient"/> component.
    /// </summary>   
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_EasyUAClient")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [CLSCompliant(false)]
    [ComVisible(true)]    
    [Description("An exception specific to the EasyUAClient component.")]
    [Guid("23309CA8-0649-414E-B116-C57CD515584D")]
    [InterfaceKind(ComInterfaceKind.DispatchFriendlyDual)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(_Exception))]
    [ContractClass(typeof(_EasyUAEngineExceptionContract))]
    public interface _EasyUAEngineException
    {
        /// <summary>
        ///   Gets the Type of the current instance.
        /// </summary>
        /// <returns>
        ///   The exact runtime type of the current instance.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Type GetType();

        /// <summary>
        ///   Gets a string representation of the object.
        /// </summary>
        /// <value>
        ///   The display string for the current object.
        /// </value>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Members mirror System.Exception so COM and scripting clients can reach them through a
        /// dual interface; the Description on each accessor is what those clients see.
        /// </summary>
        [CanBeNull]
        string HelpLink
        {
            // The setter has no Description, so only the getter carries the help text.
            [Description("Gets or sets a link to the help file associated with this exception.")] get;
            set;
        }

        /// <summary>
        ///   Gets the Exception instance that caused the current exception.
        /// </summary>
        /// <value>
        ///   An <see cref="Exception"/> instance that describes the error that caused the current
        ///   exception. The <see cref="InnerException"/> property returns the same value as was
        ///   passed into the constructor or null if the inner exception value was not supplied to
        ///   the constructor.
        /// </value>
        [CanBeNull]
        Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }

        /// <summary>
        /// The message may be null per annotation, so scripting callers must handle an empty value.
        /// </summary>
        [CanBeNull]
        string Message { [Description("Gets a message that describes the current exception.")] get; }

        /// <summary>
        /// Settable like the base exception property, so a handler can rewrite where the error
        /// appears to come from.
        /// </summary>
        [CanBeNull]
        string Source
        {
            // Only the getter carries a Description, matching HelpLink.
            [Description("Gets or sets the name of the application or the object that causes the error.")] get;
            set;
        }

        /// <summary>
        /// Null when the exception was never thrown, since no stack frames were captured.
        /// </summary>
        [CanBeNull]
        string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }

        /// <summary>
        /// Like StackTrace, this has no value until the exception has been thrown.
        /// </summary>
        [CanBeNull]
        System.Reflection.MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }

        /// <summary>
        ///   Returns the Exception that is the root cause of one or more subsequent exceptions.
        /// </summary>
        /// <returns>
        ///   The first exception thrown in a chain of exceptions. If the <see cref="InnerException"/>
        ///   property of the current exception is a null reference (<b>Nothing</b> in Visual Basic), this property
        ///   returns the current exception.
        /// </returns>
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        Exception GetBaseException();

        /// <summary>
        ///  Sets the SerializationInfo with information about the exception.
        /// </summary>
        /// <remarks>
        ///  <para>
        ///   GetObjectData stores class name, help link, Hresult, informative message, inner
        ///   Exception, as well as stack trace. Derived classes that provide additional members
        ///   must override GetObjectData, store these members and call the base class method to
        ///   insure persistence of base members.
        ///  </para>
        ///  <note>
        ///    To prevent a security risk, paths written to serialization buffers are stored without path information.
        ///  </note>
        /// </remarks>
        /// <param name="info">
        ///   The object that holds the serialized object data. Cannot be null.
        /// </param>
        /// <param name="context">
        ///   The contextual information about the source or destination. Cannot be null.
        /// </param>
        /// <implements cref="ISerializable"/>
        [SecurityCritical]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
        [Description("Sets the SerializationInfo with information about the exception.")]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);
    }

    /// <content>
    ///   A contract class for the _EasyUAEngineException interface
    /// </content>
    [ContractClassFor(typeof(_EasyUAEngineException))]    
    internal abstract class _EasyUAEngineExceptionContract: _EasyUAEngineException
    {
        /// <summary>
        /// The contract class adds no conditions except for GetObjectData; the other stubs only
        /// satisfy the interface.
        /// </summary>
        Type _EasyUAEngineException.GetType()
        {
            return default(Type);
        }

        /// <summary>
        /// DisplayString has DispId 0, making it the default member that scripting clients read
        /// when they use the object as a value.
        /// </summary>
        string _EasyUAEngineException.DisplayString
        {
            get { return default(string); }
        }

        string _EasyUAEngineException.HelpLink
        {
            get { return default(string); }
            set { }
        }

        Exception _EasyUAEngineException.InnerException
        {
            get { return default(Exception); }
        }

        string _EasyUAEngineException.Message
        {
            get { return default(string); }
        }

        string _EasyUAEngineException.Source
        {
            get { return default(string); }
            set { }
        }

        string _EasyUAEngineException.StackTrace
        {
            get { return default(string); }
        }

        System.Reflection.MethodBase _EasyUAEngineException.TargetSite
        {
            get { return default(System.Reflection.MethodBase); }
        }

        Exception _EasyUAEngineException.GetBaseException()
        {
            return default(Exception);
        }

        /// <summary>
        /// Only info is required; StreamingContext is a value type and cannot be null. The member
        /// is marked not usable from VBScript.
        /// </summary>
        void _EasyUAEngineException.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Contract.Requires(info != null);
        }
    }
}
