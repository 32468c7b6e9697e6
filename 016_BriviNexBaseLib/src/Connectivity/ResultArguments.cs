/*
 * Carries the outcome of an operation as an error code, a non-null error message and an optional
 * exception, whose normalized form is computed on first read and cached. Assign copies these three
 * values from an OperationEventArgs or an OperationResult. The class writes them to binary
 * serialization through GetObjectData and to XML through WriteXmlElement, and reads them back in
 * ReadXmlElement; each of these paths carries the normalized exception, not the raw one. Equality
 * needs the same runtime type, error code and message, and the hash code comes from the error code
 * alone. The _evaluatingInvariant flag is shared by ObjectInvariant and the bulk-update methods,
 * so several property writes can be checked once at the end.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

#endregion

namespace BriviNex.BaseLib.Connectivity
{
	/// <summary>
	///    This class is used for passing information about the result of an operation.
	/// </summary>
	/// 
	[Serializable]
	[Annotations.Designable(true)]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[CLSCompliant(true)]
	[ComVisible(false)]
	[InheritTesters(false)]
	[Instances("BriviNex.BaseLibFactory.Connectivity.ResultArgumentsInstances, BriviNex.BaseLibFactory, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public partial class ResultArguments : Info, ICloneable
	{
		private int _errorCode;
		// Backing field of ErrorMessage; ObjectInvariant requires it to be non-null, and the
		// setter rejects null.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _errorMessage;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		private Exception _exception;
		// Cache for the NormalizedException getter; it is cleared whenever a different exception
		// is assigned.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		private NormalizedException _normalizedException;
		// While true, ObjectInvariant returns at once. Assign and GetObjectData set it around
		// their work, and ObjectInvariant sets it while it runs to guard against re-entry.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected bool _evaluatingInvariant;


		#region public static bool operator ==(...)
		public static bool operator ==([CanBeNull] ResultArguments left, [CanBeNull] ResultArguments right)
		{
			return Equals(left, right);
		}
		#endregion

		#region public static bool operator !=(...)
		public static bool operator !=([CanBeNull] ResultArguments left, [CanBeNull] ResultArguments right)
		{
			return !Equals(left, right);
		}
		#endregion
		

		#region public int ErrorCode {...}
		[DefaultValue(0)]
		[Category("Result")]
		[Description("Gets or sets the numerical error code of the error.")]
		[Testing.PropertyBehavior(true)]
		[ArgumentDirections(ArgumentDirections.Result)]
		[DataMember]
		public int ErrorCode
		{
			get { return _errorCode; }
			// Each write checks the invariant, unless a caller has set _evaluatingInvariant to
			// suppress the check.
			set { _errorCode = value; ObjectInvariant(); }
		}
		#endregion


		#region public string ErrorMessage {...}
		[DefaultValue("")]
		[Category("Result")]
		[Description("Gets or sets a message that describes the current exception.")]
		[NotNull]
		[Testing.PropertyBehavior(true)]
		[Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[ArgumentDirections(ArgumentDirections.Result)]
		[DataMember]
		public string ErrorMessage
		{
			get
			{
				Contract.Ensures(Contract.Result<string>() != null);
				return _errorMessage;
			}
			set
			{
				// Null is rejected to keep the invariant; both Assign overloads pass "" when the
				// source message is null.
				Contract.Requires<ArgumentNullException>(value != null, "value");
				_errorMessage = value;
				ObjectInvariant();
			}
		}
		#endregion


		#region public Exception Exception {...}
		[DefaultValue(null)]
		[Category("Result")]
		[Description("Gets or sets the information about the reason of the failure of the operation.")]
		[CanBeNull]
		[Testing.PropertyBehavior(true)]
		[ArgumentDirections(ArgumentDirections.Result)]
		[DataMember]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public Exception Exception
		{
			get
			{
				return _exception;
			}
			set
			{
				// Exception does not overload !=, so this compares references. Assigning the same
				// instance keeps the cache, while a different instance or null drops it, and the
				// next read of NormalizedException computes it again.
				if (value != _exception)
				{
					_exception = value;
					_normalizedException = null;
				}
				ObjectInvariant();
			}
		}
		#endregion

		#region public Exception NormalizedException {get;}
		[DefaultValue(null)]
		[Description("A normalized Exception object, or null if there was no error.")]
		[DataMember]
		[CanBeNull]
		public NormalizedException NormalizedException
		{
			get
			{
				// No need to declare CodeContracts Ensures(Result<...>() != null) - NormalizedException can return null.

				if (_exception == null)
					return null;

				// The first read after an exception is set calls ExceptionUtilities.Normalize and
				// stores the result; later reads return the stored value until Exception changes.
				if (_normalizedException == null)
					_normalizedException = ExceptionUtilities.Normalize(_exception);
				return _normalizedException;
			}
		}
		#endregion
		

		#region public void Assign(...) - from OperationEventArgs
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void Assign([NotNull] OperationEventArgs eventArgs)
		{
			// Contracts
			Contract.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");

			// Body
			bool oldIsLocked = _evaluatingInvariant;
			// Suppresses the checks in the three setters below. The saved value is restored
			// afterwards, so suppression set by an outer caller stays in effect, and the state is
			// then checked once.
			_evaluatingInvariant = true;
			Exception = eventArgs.Exception;
			ErrorCode = eventArgs.ErrorCode;
			// A null message from the event args becomes an empty string, because the setter
			// rejects null.
			ErrorMessage = eventArgs.ErrorMessage ?? "";
			_evaluatingInvariant = oldIsLocked;
			ObjectInvariant();
		}
		#endregion

		#region public void Assign(...)
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void Assign([NotNull] OperationResult operationResult)
		{
			// Contracts
			Contract.Requires<ArgumentNullException>(operationResult != null, "operationResult");

			// Body
			bool oldIsLocked = _evaluatingInvariant;
			// Same pattern as the OperationEventArgs overload: the checks are suppressed, the
			// three values are copied, the flag is restored and a single check follows.
			_evaluatingInvariant = true;
			Exception = operationResult.Exception;
			ErrorCode = operationResult.ErrorCode;
			ErrorMessage = operationResult.ErrorMessage ?? "";
			_evaluatingInvariant = oldIsLocked;
			ObjectInvariant();
		}
		#endregion


		#region public class method overrides.
		#region public override bool Equals(object obj)
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Requires the exact runtime type, so an instance of a derived class never equals a
			// base-class instance, in either direction.
			if (obj.GetType() != this.GetType())
				return false;
			return Equals((ResultArguments)obj);
		}
		#endregion

		#region public override int GetHashCode()
		public override int GetHashCode()
		{
			// Only ErrorCode is hashed. Equal instances share an ErrorCode, so this is consistent
			// with Equals; for example, code 5 with messages "a" and "b" gives the same hash, but
			// the instances are not equal.
			return this.ErrorCode.GetHashCode();
		}
		#endregion
		#endregion

		#region Interface ICloneable implementation
		// This is using explicit interface implementation because it is common practice for Clone() to have a different
		// return type (for example, covariant return type in a deriving class).
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		object ICloneable.Clone()
		{
			// Contracts
			Contract.Ensures(Contract.Result<object>() != null);

			// Body
			return this.Clone();
		}
		#endregion

		#region public override void GetObjectData(...) - ISerializable
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			// Contracts
			Contract.Requires(info != null);

			// Body
			bool oldIsLocked = _evaluatingInvariant;
			// Same save, suppress and restore pattern as Assign, followed by one invariant check
			// after the values are added.
			_evaluatingInvariant = true;
			Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");
			base.GetObjectData(info, context);
			info.AddValue("ErrorCode", this.ErrorCode);
			info.AddValue("ErrorMessage", this.ErrorMessage);
			// Reading NormalizedException here may run the lazy normalization and fill the cache;
			// the stored value is null when there is no exception.
			info.AddValue("NormalizedException", this.NormalizedException);
			_evaluatingInvariant = oldIsLocked;
			ObjectInvariant();
		}
		#endregion

		#region protected ...
		#region protected bool Equals(...)
		// Compares only ErrorCode and ErrorMessage with ordinal string equality; Exception and
		// NormalizedException play no part, so results with different exceptions but the same code
		// and message are equal.
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] ResultArguments other)
		{
			// Contracts
			Contract.Requires<ArgumentNullException>(other != null, "other");

			// Body
			return
				(this.ErrorCode == other.ErrorCode) &&
					(this.ErrorMessage == other.ErrorMessage);
		}
		#endregion

		#region protected override void ReadXmlElement(...)
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			// Contracts
			Contract.Requires<ArgumentNullException>(reader != null, "reader");

			// Body
			base.ReadXmlElement(reader);
			// The elements are read after the base content, in the same order WriteXmlElement
			// writes them: ErrorCode, ErrorMessage, then NormalizedException. The defaults 0 and
			// "" match those passed on the write side.
			this.ErrorCode = reader.ReadElementContentAsIntWithDefault("ErrorCode", XmlNs, 0);
			this.ErrorMessage = reader.ReadElementContentAsStringWithDefault("ErrorMessage", XmlNs, "");
			// The normalized exception read back is stored through the Exception setter, which
			// also clears the cached normalized value.
			this.Exception = reader.DeserializeIfPresent<NormalizedException>("NormalizedException", XmlNs);
		}
		#endregion

		#region protected override void WriteXmlElement(...)
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// Contracts
			Contract.Requires<ArgumentNullException>(writer != null, "writer");

			// Body
			base.WriteXmlElement(writer);
			// This order must stay in step with ReadXmlElement.
			writer.WriteElementStringAsIntWithDefault("ErrorCode", XmlNs, this.ErrorCode, 0);
			writer.WriteElementStringWithDefault("ErrorMessage", XmlNs, this.ErrorMessage, "");
			writer.SerializeIfNotNull("NormalizedException", XmlNs, this.NormalizedException);
		}
		#endregion
		#endregion

		#region private ...
		#region private string XmlNs {get;}
		[NotNull]
		private string XmlNs
		{
			get
			{
				// Contracts
				Contract.Ensures(Contract.Result<string>() != null);

				// Body
				string result = this.DataContractStaticNamespace();
				// The namespace comes from the class's data contract and is used by both XML read
				// and write, so the two sides agree.
				return result;
			}
		}
		#endregion

		#region private ResultArguments Clone()
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private ResultArguments Clone()
		{
			// Contracts
			Contract.Ensures(Contract.Result<ResultArguments>() != null);

			// Body
			ResultArguments result = new ResultArguments(this);
			// Copies through the constructor that takes a ResultArguments. The explicit
			// ICloneable.Clone returns this result as object.
			return result;
		}
		#endregion

		#region invariant void ObjectInvariant().
		[ContractInvariantMethod]
		protected virtual void ObjectInvariant()
		{
			// Returns at once while a check is already running, or while Assign or GetObjectData
			// are updating several values.
			if (_evaluatingInvariant)
				return;

			_evaluatingInvariant = true;
			try
			{
				Contract.Invariant(_errorMessage != null);
			}
			finally
			{
				// This point is reached only when the flag was false on entry, so setting it back
				// to false restores the earlier state, even if the invariant throws.
				_evaluatingInvariant = false;
			}
		}
		#endregion
		#endregion
	}
}
