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
    /// The exception that is thrown when the string format of an OPC-UA qualified name is incorrect.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAQualifiedNameFormatException))]
    [ComVisible(true)]
    [Description("The exception that is thrown when the string format of the OPC-UA qualified name is incorrect.")]
    [Designable]
    [DisplayName("OPC-UA Qualified Name Format Exception")]
    [Guid("C163F819-B1EC-4C88-AF6D-58CF89BD75CA")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAQualifiedNameFormatException
        : FormatException2, _UAQualifiedNameFormatException
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="UAQualifiedNameFormatException" /> class.
        /// </summary>
        internal UAQualifiedNameFormatException()
            : base()
        { }

        /// <summary>
        /// Creates a new instance of the <see cref="UAQualifiedNameFormatException" /> class with a specified
        /// error message.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        internal UAQualifiedNameFormatException([LocalizationRequired(true)][NotNull] string message)
            : base(Check.PassThroughNonNull(message, nameof(message)))
        { }

        /// <summary>
        /// Creates a new instance of the <see cref="UAQualifiedNameFormatException" /> class with a specified
        /// error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or a <b>null</b> reference if no inner exception is specified.</param>
        internal UAQualifiedNameFormatException([LocalizationRequired(true)][NotNull] string message, [CanBeNull] Exception innerException)
            : base(Check.PassThroughNonNull(message, nameof(message)), innerException)
        { }

        /// <summary>
        /// Creates a new instance of the <see cref="UAQualifiedNameFormatException" /> class with serialized
        /// data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> object holding serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination of the exception.</param>
        internal UAQualifiedNameFormatException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        { }

        #endregion

        #region _UAQualifiedNameFormatException

        /// <summary>
        /// Gets the display string value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAQualifiedNameFormatException.DisplayString
        {
            // Explicit interface member, reachable only through a _UAQualifiedNameFormatException
            // reference; it returns the same text as ToString() on this exception.
            get { return ToString(); }
        }

        /// <summary>
        /// Gets a collection of key/value pairs that provide additional user-defined information about
        /// the exception.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _Dictionary _UAQualifiedNameFormatException.Data
        {
            // The cast selects the base class's _FormatException2.Data implementation, which
            // returns the _Dictionary type this member declares. Plain Data would bind to
            // Exception.Data, which is an IDictionary and does not match.
            get { return ((_FormatException2)this).Data; }
        }

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        /// <returns>The exact run-time type of the current instance.</returns>
        Type _UAQualifiedNameFormatException.GetType()
        {
            // The unqualified GetType() call binds to Object.GetType, not to this explicit
            // interface member, so there is no recursion.
            return GetType();
        }

        /// <summary>
        /// Gets the <see cref="Exception" /> instance that caused the current exception.
        /// </summary>
        Exception _UAQualifiedNameFormatException.InnerException
        {
            // This member and the TargetSite and HResult members below forward to the inherited
            // Exception members. Because they are explicit implementations, they add no public
            // members to the class.
            get { return InnerException; }
        }

        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        System.Reflection.MethodBase _UAQualifiedNameFormatException.TargetSite
        {
            get { return TargetSite; }
        }

        /// <summary>
        /// Gets <see cref="Exception.HResult" />, a coded numerical value that is assigned to a specific
        /// exception.
        /// </summary>
        int _UAQualifiedNameFormatException.HResult
        {
            get { return HResult; }
        }
        #endregion
    }
}
