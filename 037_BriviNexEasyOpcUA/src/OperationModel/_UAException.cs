using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;


namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Interface that declares default methods and properties of an object holding exceptions arising from
    /// OPC-UA (Unified Architecture) operations.
    /// </summary>
    [ComVisible(true), Guid("E19D2275-9541-41D0-8259-F2BEAA38E730")]
    [InterfaceKind(ComInterfaceKind.ObjectModel)]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Description("Exceptions arising from OPC-UA (Unified Architecture) operations.")]
    [MembersFrom(typeof(_OperationException))]
    public interface _UAException
    {
        /// <summary>
        /// Creates and returns a string representation of the current exception.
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
        /// Gets a message that describes the current exception.
        /// </summary>
        [CanBeNull]
        // ReSharper disable InconsistentNaming
        new string Message { [Description("Gets a message that describes the current exception.")] get; }
        // ReSharper restore InconsistentNaming

        /// <summary>
        /// Gets a string representation of the immediate frames on the call stack.
        /// </summary>
        [CanBeNull]
        // ReSharper disable InconsistentNaming
        new string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }
        // ReSharper restore InconsistentNaming

        /// <summary>
        /// Gets or sets a link to the help file associated with this exception.
        /// </summary>
        [CanBeNull]
        // ReSharper disable InconsistentNaming
        new string HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }
        // ReSharper restore InconsistentNaming

        /// <summary>
        /// Gets or sets the name of the application or the object that causes the error.
        /// </summary>
        [CanBeNull]
        new string Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }

        /// <summary>
        /// Gets the <see cref="T:System.Exception"/> instance that caused the current exception.
        /// </summary>
        [CanBeNull]
        // ReSharper disable InconsistentNaming
        new Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }
        // ReSharper restore InconsistentNaming

        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        [CanBeNull]
        // ReSharper disable InconsistentNaming
        new MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }
        // ReSharper restore InconsistentNaming

        /// <summary>
        /// Returns the <see cref="System.Exception"/> that is the root cause of one or more subsequent exceptions.
        /// </summary>
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        [CanBeNull, SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        new Exception GetBaseException();

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
        [VBScriptCompatible(false)]
        [Description("Sets the SerializationInfo with information about the exception.")]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

        /// <summary>
        /// Gets the code of this exception if available.
        /// </summary>
        int ErrorCode { [Description("The code of the error, if available.")] get; }
    }
}
