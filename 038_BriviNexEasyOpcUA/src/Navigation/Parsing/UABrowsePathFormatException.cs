using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
	/// <summary>
	/// A string parsing error <see cref="Exception"/> class.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._UABrowsePathFormatException))]
	[ComVisible(true)]
	[Description("Indicates an error in the string form of the OPC-UA browse path.")]
	[BriviNex.BaseLib.Annotations.Designable]
	[Guid("5859AD27-4F45-4717-A7F1-430A2BEE0018")]
	[Instances("BriviNex.EasyOpcFactory.UA.Parsing.UABrowsePathFormatExceptionInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	public class UABrowsePathFormatException : FormatException, ComTypes._UABrowsePathFormatException
	{
		/// <summary>
		/// Creates a new instance of the <see cref="UABrowsePathFormatException"/> class, initializing it using a
		/// full set of the string parsing error information.
		/// </summary>
		/// <param name="formatError">Reason why the string parsing was not successful.</param>
		/// <param name="s">
		/// The string where the error was found.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="formatError"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// <para>- or -</para>
		/// <para><paramref name="s"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		public UABrowsePathFormatException([NotNull] IStringParsingError formatError, [NotNull] string s)
			: this(UABrowsePathParser.FormatErrorMessage(formatError, s), formatError)
		{
			// The chained constructor has already formatted the message from both arguments before
			// these checks run, so a null argument may surface from the message formatting rather
			// than as the argument check named here.
			ContractUtils.RequiresNotNull(formatError, nameof(formatError));
			ContractUtils.RequiresNotNull(s, nameof(s));
		}

		/// <summary>
		/// Creates a new instance of the <see cref="UABrowsePathFormatException"/> class, initializing it using
		/// a detailed description of the error and a string parsing error information.
		/// </summary>
		/// <param name="message">Detailed description of the error. See the <see cref="Exception.Message"/> property.</param>
		/// <param name="formatError">Reason why the string parsing was not successful.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="message"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// <para>- or -</para>
		/// <para><paramref name="formatError"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		public UABrowsePathFormatException([LocalizationRequired(true)][NotNull] string message,
			[NotNull] IStringParsingError formatError)
			: this(message, null, formatError)
		{
			// These checks run after the three-argument constructor has already validated the same
			// values, so they repeat its preconditions for this overload's own contract.
			ContractUtils.RequiresNotNull(message, nameof(message));
			ContractUtils.RequiresNotNull(formatError, nameof(formatError));
		}

		/// <summary>
		/// Creates a new instance of the <see cref="UABrowsePathFormatException"/> class, initializing it using
		/// a detailed description of the error, an inner exception that is the cause of this exception, and
		/// a string parsing error information.
		/// </summary>
		/// <param name="message">Detailed description of the error. See the <see cref="Exception.Message"/> property.</param>
		/// <param name="innerException">Inner exception.</param>
		/// <param name="formatError">Reason why the string parsing was not successful.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="message"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// <para>- or -</para>
		/// <para><paramref name="formatError"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		public UABrowsePathFormatException([LocalizationRequired(true)][NotNull] string message, [CanBeNull] Exception innerException,
			[NotNull] IStringParsingError formatError)
			: base(message, innerException)
		{
			// Message and inner exception are already stored by the FormatException base at this
			// point; only the error cause is kept here, and it must be non-null to satisfy the
			// object invariant.
			ContractUtils.RequiresNotNull(message, nameof(message));
			ContractUtils.RequiresNotNull(formatError, nameof(formatError));
			FormatError = formatError;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="UABrowsePathFormatException"/> class, deserializing it from the
		/// serialization information.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="info"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).
		/// </exception>
		/// <exception cref="SerializationException">
		/// <para>The class name is <b>null</b> or <see cref="Exception.HResult"/> is zero (0).</para>
		/// <para>- or -</para>
		/// <para>There was an error deserializing the object.</para>
		/// </exception>
		protected UABrowsePathFormatException([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// FormatError is read back under the same key that GetObjectData writes it with.
			ContractUtils.RequiresNotNull(info, nameof(info));
			FormatError = (IStringParsingError)info.GetValue(nameof(this.FormatError), typeof(IStringParsingError));
		}

		/// <summary>
		/// The error cause.
		/// </summary>
		/// <value>
		/// String parsing error information that specifies the cause of the error.
		/// </value>
		[NotNull]
		[Description("The error cause.")]
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public IStringParsingError FormatError
		{ get; private set; }

		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="info"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).
		/// </exception>
		[SecurityCritical]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			// Overriding a SecurityCritical member, so a null check that raises here runs before
			// the base class writes anything into the serialization info.
			NoContract.RequiresNotNull(info, nameof(info));

			// The base data must be written first so the standard exception fields stay in the
			// layout the base deserialization constructor reads back.
			base.GetObjectData(info, context);
			// Stored under the property name, so a reader has to look it up with that exact key;
			// renaming the property changes the serialized key.
			info.AddValue(nameof(this.FormatError), this.FormatError);
		}

		// COM clients get the full ToString text, which includes the type name, message and stack
		// trace rather than the bare message.
		string ComTypes._UABrowsePathFormatException.DisplayString
		{ get { return this.ToString(); } }

		// The cast throws InvalidCastException for any IStringParsingError that is not a
		// StringParsingError, so COM access works only with that concrete type.
		StringParsingError ComTypes._UABrowsePathFormatException.FormatError
		{ get { return (StringParsingError)FormatError; } }

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Holds for every instance built through the public constructors, which all reach the
			// one that rejects a null error cause.
			Contract.Invariant(FormatError != null);
		}
	}
}
