using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing
{
    /// <summary>
    /// The exception that is thrown when the string format of an OPC-UA node ID is incorrect.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UANodeIdFormatException))]
    [ComVisible(true)]
    [Description("The exception that is thrown when the string format of the OPC-UA node ID is incorrect.")]
    [Designable]
    [DisplayName("OPC-UA Node ID Format Exception")]
    [Guid("7AFA22BC-070F-4266-B286-3D910F91F5FC")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UANodeIdFormatException
        : FormatException2, _UANodeIdFormatException
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="UANodeIdFormatException" /> class.
        /// </summary>
        internal UANodeIdFormatException()
            : base()
        { }

        /// <summary>
        /// Creates a new instance of the <see cref="UANodeIdFormatException" /> class with a specified
        /// error message.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        internal UANodeIdFormatException([LocalizationRequired(true)][NotNull] string message)
            : base(Check.PassThroughNonNull(message, nameof(message)))
        { }

        /// <summary>
        /// Creates a new instance of the <see cref="UANodeIdFormatException" /> class with a specified
        /// error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or a <b>null</b> reference if no inner exception is specified.</param>
        internal UANodeIdFormatException([LocalizationRequired(true)][NotNull] string message, [CanBeNull] Exception innerException)
            : base(Check.PassThroughNonNull(message, nameof(message)), innerException)
        { }

        /// <summary>
        /// Creates a new instance of the <see cref="UANodeIdFormatException" /> class with serialized
        /// data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> object holding serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination of the exception.</param>
        internal UANodeIdFormatException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        { }

        #endregion

        #region _UANodeIdFormatException

        /// <summary>
        /// Gets the display string value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UANodeIdFormatException.DisplayString
        {
            // Explicit interface member, reachable only through a _UANodeIdFormatException
            // reference; it yields the same text as ToString() on the exception.
            get { return ToString(); }
        }

        /// <summary>
        /// Gets a collection of key/value pairs that provide additional user-defined information about
        /// the exception.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _Dictionary _UANodeIdFormatException.Data
        {
            // The cast selects the base class's _FormatException2.Data, which has the _Dictionary
            // type this member needs. An unqualified Data would bind to Exception.Data, whose type
            // is IDictionary.
            get { return ((_FormatException2)this).Data; }
        }

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        /// <returns>The exact run-time type of the current instance.</returns>
        Type _UANodeIdFormatException.GetType()
        {
            // Inside an explicit implementation, the unqualified GetType() call binds to
            // Object.GetType and not to this interface member, so it does not recurse.
            return GetType();
        }

        /// <summary>
        /// Gets the <see cref="Exception" /> instance that caused the current exception.
        /// </summary>
        Exception _UANodeIdFormatException.InnerException
        {
            // This member and the TargetSite and HResult members below forward to the inherited
            // Exception members of the same name. Being explicit, they add no public members to
            // the class.
            get { return InnerException; }
        }

        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        System.Reflection.MethodBase _UANodeIdFormatException.TargetSite
        {
            get { return TargetSite; }
        }

        /// <summary>
        /// Gets <see cref="Exception.HResult" />, a coded numerical value that is assigned to a specific
        /// exception.
        /// </summary>
        int _UANodeIdFormatException.HResult
        {
            get { return HResult; }
        }
        #endregion
    }
}
