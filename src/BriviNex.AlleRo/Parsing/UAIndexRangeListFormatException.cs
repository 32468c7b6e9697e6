using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.Parsing.ComTypes;

namespace BriviNex.EasyOpc.UA.Parsing
{
    /// <summary>
    /// The exception that is thrown when the string format of the OPC-UA index range list is incorrect.
    /// </summary>
    /// <remarks>
    /// This exception class is also directly usable from scripting and OLE Automation-compliant languages,
    /// e.g. VBScript.
    /// </remarks>
    [DisplayName("OPC-UA Index Range List Format Exception")]
    [Description("The exception that is thrown when the string format of the OPC-UA index range list is incorrect.")]
    [Designable]
    [Serializable, ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_UAIndexRangeListFormatException))]
    [ComVisible(true)]
    [Guid("4013FA23-29D0-41C3-A3D3-05791B7B2D18")]
    [TypeConverter(typeof(ExpandableObjectConverter))]

    // Properties
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    // Methods
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UAIndexRangeListFormatException: FormatException2, _UAIndexRangeListFormatException
    {
        #region Constructors

        /// <summary>
        /// The parameterless, message and serialization constructors are internal, so only this
        /// assembly can raise this exception; callers receive it from the parser's Parse method.
        /// </summary>
        internal UAIndexRangeListFormatException()
        {
        }

        /// <summary>
        /// Message must be non-null; it is passed straight to the base format exception.
        /// </summary>
        internal UAIndexRangeListFormatException([LocalizationRequired][NotNull] string message)
            : base(Check.PassThroughNonNull(message, nameof(message)))
        {
        }

        /// <summary>
        /// The inner exception may be null, which is what Parse passes when the parsing error
        /// carries no inner exception.
        /// </summary>
        internal UAIndexRangeListFormatException([LocalizationRequired][NotNull] string message, [CanBeNull] Exception innerException)
            : base(Check.PassThroughNonNull(message, nameof(message)), innerException)
        {
        }

        /// <summary>
        /// Serialization constructor; it requires non-null info so that a serialized instance can
        /// be restored with its base state.
        /// </summary>
        internal UAIndexRangeListFormatException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        #endregion

        #region Explicit _UAIndexRangeListFormatException COM-Visible Members

        /// <summary>
        /// COM clients read the text form through this property because they cannot call ToString
        /// directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAIndexRangeListFormatException.DisplayString => ToString();

        /// <summary>
        /// Exposes Data as the COM dictionary interface of the base format exception, so scripting
        /// clients see the same entries as .NET code.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _Dictionary _UAIndexRangeListFormatException.Data => ((_FormatException2) this).Data;

        // Trick used with GetType not to have problems with COM Interop
        Type _UAIndexRangeListFormatException.GetType()
        {
            // Forwards to the runtime type, so COM callers get the concrete exception type rather
            // than the interface type.
            return GetType();
        }

        // Trick used with InnerException not to have problems with COM Interop
        Exception _UAIndexRangeListFormatException.InnerException => InnerException;

        /// <summary>
        /// Forwards the throwing method unchanged; null when the exception was never thrown.
        /// </summary>
        MethodBase _UAIndexRangeListFormatException.TargetSite => TargetSite;

        // Trick used with HResult not to have problems with COM Interop
        int _UAIndexRangeListFormatException.HResult => HResult;

        #endregion
    }
}
