namespace BriviNex.EasyOpc.UA
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;

    /// <summary>
    /// An exception generated when the OPC-UA status code is not as expected.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("An exception generated when the OPC-UA status code is not as expected.")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("3F285DEA-2A11-408B-9C9B-8304F9A675F5")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [MembersFrom(typeof(_Exception))]
    [InterfaceKind(ComInterfaceKind.Normal)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _UAStatusCodeException
    {
        #region types from "_Exception"

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// Returns a string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();


        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object with which to compare.</param>
        /// <returns>Returns <c>true</c> if the passed object is the same object, <c>false</c> otherwise.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);


        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>
        /// Returns a 32-bit signed integer hash code.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();


        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();


        /// <summary>
        /// The display string for the current object.
        /// </summary>
        /// <value>
        /// A string that shows the main properties and fields of the current object.
        /// </value>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")] [Description("The display string for the current object.")] get; }


        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        [CanBeNull]
        string Message { [Description("Gets a message that describes the current exception.")] get; }


        /// <summary>
        /// Gets a string representation of the immediate frames on the call stack.
        /// </summary>
        [CanBeNull]
        string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }


        /// <summary>
        /// Gets or sets a link to the help file associated with this exception.
        /// </summary>
        [CanBeNull]
        string HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }


        /// <summary>
        /// Gets or sets the name of the application or the object that causes the error.
        /// </summary>
        [CanBeNull]
        string Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }


        /// <summary>
        /// Gets the Exception instance that caused the current exception.
        /// </summary>
        [CanBeNull]
        Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }


        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        [CanBeNull]
        MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }


        /// <summary>
        /// Returns the Exception that is the root cause of one or more subsequent exceptions.
        /// </summary>
        /// <returns>
        /// The first exception thrown in a chain of exceptions. If the <see cref="P:System.Exception.InnerException"/> property of the current exception is a null reference (<strong>Nothing</strong> in Visual Basic), this property returns the current exception.
        /// </returns>
        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Exception GetBaseException();


        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        [Description("Sets the SerializationInfo with information about the exception.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
        [VBScriptCompatible(false)]
        [SecurityCritical]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

        #endregion // types from "_Exception"


        /// <summary>
        /// A status code that describes the result of a service or operation.
        /// </summary>
        /// <value>
        /// The status code.
        /// </value>
        [NotNull]
        UAStatusCode StatusCode { [Description("A status code that describes the result of a service or operation.")] get; }

    } // interface _UAStatusCodeException
} // namespace BriviNex.EasyOpc.UA
