#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Navigation.Parsing.ComTypes;

#endregion

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
	/// <summary>
	/// Indicates an error in the string form of the OPC-UA browse path.
	/// </summary>
	[Serializable]
	[BriviNex.BaseLib.Annotations.Designable]
	[DisplayName("OPC-UA Browse Path Format Exception")]
	[Description("Indicates an error in the string form of the OPC-UA browse path.")]
	[TypeConverter(typeof(ExpandableObjectConverter))]

	[InheritTesters(false)]
	[Instances("BriviNex.EasyOpcFactory.UA.Parsing.UABrowsePathFormatExceptionInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

	[Guid("5859AD27-4F45-4717-A7F1-430A2BEE0018")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UABrowsePathFormatException))]
	[ComVisible(true)]

	public class UABrowsePathFormatException: FormatException2, _UABrowsePathFormatException, IErrorIdProvider
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UABrowsePathFormatException"/> class
		/// with a browse path derived from the format error and a specified string.
		/// </summary>
		/// <param name="formatError">The format error.</param>
		/// <param name="s">The string representation of the OPC-UA browse path.</param>
		/// <exception cref="ArgumentNullException"><paramref name="formatError"/> or <paramref name="s"/> argument is null</exception>
		public UABrowsePathFormatException([NotNull] IStringParsingError formatError, [NotNull] string s): this(
			UABrowsePathParser.FormatErrorMessage(Always.PassThroughNonNull(formatError, nameof(formatError)), Always.PassThroughNonNull(s, nameof(s))),
			Always.PassThroughNonNull(formatError, nameof(formatError)))
		{
			// Nothing.
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UABrowsePathFormatException" /> class
		/// with a specified error message and format error.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="formatError">The format error.</param>
		/// <exception cref="ArgumentNullException"><paramref name="message"/> or <paramref name="formatError"/> argument is null.</exception>
		public UABrowsePathFormatException([NotNull, LocalizationRequired(true)] string message, [NotNull] IStringParsingError formatError): this(
			Always.PassThroughNonNull(message, nameof(message)),
			null /* innerException */, Always.PassThroughNonNull(formatError, nameof(formatError)))
		{
			// Nothing.
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UABrowsePathFormatException" /> class
		/// with a specified error message, a reference to the inner exception that is the cause of this exception, and
		/// a format error.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception.</param>
		/// <param name="formatError">The format error.</param>
		/// <exception cref="ArgumentNullException"><paramref name="message"/> or <paramref name="formatError"/> argument is null.</exception>
		[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic")]
		public UABrowsePathFormatException([NotNull, LocalizationRequired(true)] string message,
			[CanBeNull] Exception innerException, [NotNull] IStringParsingError formatError) : base(
			Always.PassThroughNonNull(message, nameof(message)), innerException)
		{
			// The message is already checked by the base constructor argument, so this assert and
			// the next check only restate the rule that a null message never reaches here.
			Debug.Assert(message != null);

			Always.RequiresNotNull(message, nameof(message));
			// A null format error is rejected here, which keeps FormatError non-null for ErrorId
			// and the COM accessor below.
			Always.RequiresNotNull(formatError, nameof(formatError));

			FormatError = formatError;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UABrowsePathFormatException" /> class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected UABrowsePathFormatException([NotNull] SerializationInfo info, StreamingContext context): base(
			Always.PassThroughNonNull(info, nameof(info)), context)
		{
			// The info argument was checked before the base constructor ran; this repeats the rule
			// for the body that reads from it.
			Always.RequiresNotNull(info, nameof(info));

			// The key must match the one written in GetObjectData, or a round trip through
			// serialization fails to restore the format error.
			FormatError = info.GetObjectNotNull<IStringParsingError>("FormatError");
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Error cause.
		/// </summary>
		[NotNull]
		[Description("The error cause.")]
		[DisplayName("Format Error")]
		public IStringParsingError FormatError { get; }

		#endregion

		#region Public methods

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see>
		/// with information about the exception.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The context information about the source or destination.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));

			// The base call comes first so the standard exception fields are stored before the
			// extra entry is added.
			base.GetObjectData(info, context);
			// Stored under the same key that the serialization constructor reads back.
			info.AddValue("FormatError", FormatError);
		}

		#endregion

		#region Public properties / _UABrowsePathFormatException members

		/// <summary>
		/// Id of the error. Empty string if no error.
		/// </summary>
		[DefaultValue("")]
		[Description("The error Id. Empty string when no error.")]
		[DisplayName("Error Id")]
		public string ErrorId
		{
			get
			{
				// Built with the invariant culture so the identifier stays stable across locales;
				// the text is a fixed prefix followed by the format error code.
				return FormattableString.Invariant(
					$"Opc.UA.BrowsePathParsing={FormatError.Code}");
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UABrowsePathFormatException.DisplayString
		{
			// The COM display string is the full ToString output, including message and stack
			// text.
			get { return ToString(); }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		BriviNex.BaseLib.Collections.ComTypes._Dictionary _UABrowsePathFormatException.Data
		{
			// Goes through the base COM interface so that COM clients see the same dictionary as
			// the base exception.
			get { return ((BriviNex.BaseLib.ComTypes._FormatException2)this).Data; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		StringParsingError _UABrowsePathFormatException.FormatError
		{
			// Throws an invalid cast if FormatError is some other IStringParsingError than a
			// StringParsingError.
			get { return (StringParsingError)FormatError; }
		}

		/// <summary>
		/// Explicit member so COM callers can reach the runtime type through the default interface.
		/// </summary>
		Type _UABrowsePathFormatException.GetType()
		{
			return base.GetType();
		}

		Exception _UABrowsePathFormatException.InnerException
		{
			get { return base.InnerException; }
		}

		MethodBase _UABrowsePathFormatException.TargetSite
		{
			get { return base.TargetSite; }
		}

		int _UABrowsePathFormatException.HResult
		{
			get { return base.HResult; }
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Kept for invariant checking tools that find the method by name; it has no checks of its
		/// own.
		/// </summary>
		[UsedImplicitly]
		// ReSharper disable once UnusedMember.Local
		private void ObjectInvariant()
		{
			// Nothing.
		}

		#endregion
	}
}
