/*
 * Represents a failed operation as an exception that carries a negative integer error code
 * alongside the usual message and inner exception. The constructors that take no serialization
 * data all chain down to the three-argument (message, code, inner) constructor, which passes
 * message and inner exception to the Exception base and stores the code. Constructors without a
 * message supply a fixed default text, and those without a code use DefaultErrorCode. The code
 * survives binary serialization because GetObjectData writes it under "ErrorCode" and the
 * serialization constructor reads it back by that key. COM clients read ToString() text through
 * DisplayString.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.OperationModel
{
	/// <summary>
	///   Exceptions arising from performing operations.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterfaceAttribute(typeof(_OperationException))]
	[ComVisible(true)]
	[Description("Exceptions arising from performing operations.")]
	[BriviNex.BaseLib.Annotations.Designable]
	[Guid("82ADE793-CBA7-4859-98F6-FC846DF49ACA")]
	[Testing.Instances("BriviNex.BaseLibFactory.OperationModel.OperationExceptionInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[MembersFrom(typeof(_Exception))]
	[SuppressMessage("BriviNex.Interoperability", "CX1429:ComInheritanceMembersFromAttribute", MessageId = "ManyInterfacesB")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class OperationException : Exception, _OperationException
	{
		// Used whenever a caller gives no code; being negative, it satisfies the errorCode < 0
		// contracts.
		public const int DefaultErrorCode = -1;

		// Chains to the code-only constructor, so a bare exception gets code -1 and the default
		// message.
		[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
		public OperationException() : this(DefaultErrorCode)
		{
		}

		[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
		public OperationException(int errorCode)
			: this(errorCode, null)
		{
			// Codes of zero or above break this contract: 0 or 5 fail it, while -1 and
			// Int32.MinValue pass.
			Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, "errorCode");
		}

		// The message comes from GetDefaultMessage, so the text is the same whatever code is
		// passed.
		[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
		public OperationException(int errorCode, [CanBeNull] Exception innerException)
			: this(GetDefaultMessage(errorCode), errorCode, innerException)
		{
			Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, "errorCode");
		}

		[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public OperationException([LocalizationRequired(true), NotNull] string message)
			: this(message, null)
		{
			ContractUtils.RequiresNotNull(message, "message");
		}

		// Supplies DefaultErrorCode, so an exception built from a message and inner exception
		// reports -1.
		[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
		public OperationException([LocalizationRequired(true), NotNull] string message, [CanBeNull] Exception innerException)
			: this(message, DefaultErrorCode, innerException)
		{
			ContractUtils.RequiresNotNull(message, "message");
		}

		public OperationException([LocalizationRequired(true), NotNull] string message, int errorCode)
			: this(message, errorCode, null)
		{
			ContractUtils.RequiresNotNull(message, "message");
			Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, "errorCode");
		}

		// Every constructor except the serialization one ends here, and outside deserialization
		// this is the only place ErrorCode is assigned.
		public OperationException([LocalizationRequired(true), NotNull] string message, int errorCode, [CanBeNull] Exception innerException)
			: base(message, innerException)
		{
			ContractUtils.RequiresNotNull(message, "message");
			Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, "errorCode");

			ErrorCode = errorCode;
		}

		[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
		public OperationException([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");

			// The key must match the one written in GetObjectData; a missing entry makes GetInt32
			// throw SerializationException.
			ErrorCode = info.GetInt32("ErrorCode");
		}


		// Ignores errorCode and returns one constant text, so differing codes produce identical
		// messages.
		[NotNull]
		private static string GetDefaultMessage(int errorCode)
		{
			ContractUtils.EnsuresNotNullResult<string>();

			return "Internal general error.";
		}



		// The ValidValue entries are sample negative codes, down to Int32.MinValue; the private
		// setter leaves assignment to the constructors.
		[DefaultValue(DefaultErrorCode)]
		[Description("The code of the error, if available.")]
		[ValidValue(-1)]
		[ValidValue(-2)]
		[ValidValue(Int32.MinValue)]
		public int ErrorCode { get; private set; }

		[SecurityCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");

			// Base data such as message and inner exception is written first, then the code is
			// added under the key the serialization constructor reads.
			base.GetObjectData(info, context);

			info.AddValue("ErrorCode", ErrorCode);
		}


		string _OperationException.DisplayString
		{
			// Explicit implementation, so the property is reachable only through the COM
			// interface, not on the class itself.
			get { return ToString(); }
		}


		[UsedImplicitly]
		[ContractInvariantMethod]
		private void ObjectInvariant()
		{
			// Keeps ErrorCode negative after construction, matching the constructor preconditions.
			Contract.Invariant(ErrorCode < 0);
		}

	}
}
