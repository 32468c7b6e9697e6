/*
 * Carries the subscription arguments and the current VTQ of one item, while the exception and
 * other common state come from the base event-args type. The default constructor uses a new
 * default arguments object. The copy constructor copies Arguments and Vtq into new objects, while
 * the arguments constructor stores the given instance as is. StatusInfo is computed from Exception
 * and Vtq. Equality, hashing, text output, binary serialization and cloning each combine base
 * state with Arguments and Vtq.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;
using BriviNex.EasyOpc.DataAccess.OperationModel;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
[ComDefaultInterface(typeof(_EasyDAItemChangedEventArgs))]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[Description("Provides data for the EasyDAClient.ItemChanged event.")]
[Designable]
[DisplayName("Easy OPC-DA Item Changed Event Arguments")]
[ComVisible(true)]
[Guid("B93B886F-19E6-4049-9731-2E1DEEC5E0CD")]
[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.EasyDAItemChangedEventArgsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[MembersFrom(typeof(global::BriviNex.BaseLib.OperationModel.ComTypes._OperationEventArgs))]
public partial class EasyDAItemChangedEventArgs : global::BriviNex.BaseLib.OperationModel.OperationEventArgs, global::BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes._EasyDAItemChangedEventArgs
{
	#region Constructors

	/// <summary>
	/// Chains to the arguments constructor with a newly built default, so Arguments is non-null
	/// from the start and Vtq stays null.
	/// </summary>
	[ThrowsNothing]
	public EasyDAItemChangedEventArgs()
		: this(DefaultArguments)
	{
	}

	/// <summary>
	/// The base constructor copies inherited state; the body then builds new Arguments and Vtq
	/// objects, so the copy and the source do not share them.
	/// </summary>
	[Throws(typeof(global::System.ArgumentException))]
	[Throws(typeof(global::System.ArgumentNullException))]
	public EasyDAItemChangedEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs)
		: base(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
	{
		// eventArgs.Arguments cannot be null here, because every constructor and the setter reject
		// null.
		this._arguments = new EasyDAItemSubscriptionArguments(eventArgs.Arguments);

		{
		// Vtq is read once into a local and copied only when present; a null Vtq stays null. The
		// assignment goes through the property, so ValidateVtq sees the copy.
		DAVtq Vtq__CachedValue__ = eventArgs.Vtq;
		this.Vtq = Vtq__CachedValue__ == null ? null : new DAVtq(Vtq__CachedValue__);
		};
	}

	/// <summary>
	/// Keeps a reference to the caller's arguments object without copying it, so later changes to
	/// that object show through this instance.
	/// </summary>
	[Throws(typeof(global::System.ArgumentNullException))]
	public EasyDAItemChangedEventArgs([NotNull] EasyDAItemSubscriptionArguments arguments)
	{

		global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(arguments, nameof(arguments));

		this._arguments = arguments;
	}

	#endregion // Constructors

	#region "Arguments" Property

	/// <summary>
	/// Backing field for Arguments, kept non-null by every constructor, by the setter and by the
	/// deserialization constructor.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private EasyDAItemSubscriptionArguments _arguments;
	/// <summary>
	/// Holds arguments that were used to subscribe to an item in an OPC-DA server.</summary>
	[Description("Holds arguments that were used to subscribe to an item in an OPC-DA server.")]
	[DisplayName("Arguments")]
	[ValidValues(typeof(EasyDAItemSubscriptionArguments))]
	[PropertyBehavior(true)]
	[InvalidValue(null, typeof(global::System.ArgumentNullException))]
	[ValidValues("BriviNex.EasyOpcFactory.DataAccess.OperationModel.EasyDAItemSubscriptionArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public new EasyDAItemSubscriptionArguments Arguments
	{
	  [Pure]
	  [ThrowsNothing]
	  get
	  {
		return this._arguments;
	  }

	  // Null is rejected before the field changes, so a failed set leaves the previous arguments
	  // in place.
	  [Throws(typeof(global::System.ArgumentNullException))]
	  set
	  {
		global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(value, nameof(value));

		this._arguments = value;
	  }
	}

	/// <summary>
	/// Gets a value that indicates whether "Arguments" property should be persisted. The getter shall return <c>true</c> if the current value differs from default value.</summary>
	[ThrowsNothing]
	private bool ShouldSerializeArguments()
	{
		// DefaultArguments builds a new instance on each read, so the result depends on how the
		// arguments type defines inequality, not on sharing a single default object.
		return this.Arguments != DefaultArguments;
	}

	/// <summary>
	/// Resets the "Arguments" property to its default value.</summary>
	[ThrowsNothing]
	private void ResetArguments()
	{
		// Assigns a newly built default, so a reset instance never shares its arguments with
		// another instance.
		this.Arguments = DefaultArguments;
	}
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected static EasyDAItemSubscriptionArguments DefaultArguments
	{
		[ThrowsNothing]
		get
		{
			// A new object on every call, so no caller can change the default seen by the others.
			return new EasyDAItemSubscriptionArguments();
		}
	}
	#endregion // "Arguments" Property

	#region "StatusInfo" Property

	[Description("Status information corresponding to the contents of the event arguments.")]
	[DefaultValue(global::BriviNex.BaseLib.Data.StatusInfo.Unknown)]
	[DisplayName("Status Info")]
	[ValidValue(global::BriviNex.BaseLib.Data.StatusInfo.Bad)]
	[ValidValue(global::BriviNex.BaseLib.Data.StatusInfo.Good)]
	[ValidValue(global::BriviNex.BaseLib.Data.StatusInfo.Unknown)]
	[ValidValue(global::BriviNex.BaseLib.Data.StatusInfo.Uncertain)]
	[XmlIgnore]
	public global::BriviNex.BaseLib.Data.StatusInfo StatusInfo
	{
		[Pure]
		[ThrowsNothing]
		get
		{
			// An exception takes precedence: with Exception set and a Vtq of Good quality, the
			// result is still Unknown. Only with no exception and a non-null Vtq does the quality
			// decide.
			if (this.Exception != null)
				return global::BriviNex.BaseLib.Data.StatusInfo.Unknown;

			if (this.Vtq == null)
				return global::BriviNex.BaseLib.Data.StatusInfo.Unknown;

			return this.Vtq.Quality.StatusInfo;
		}
	}

	#endregion // "StatusInfo" Property

	#region "Vtq" Property

	/// <summary>
	/// Holds the current (new) VTQ (value, timestamp and quality) of the OPC item.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CanBeNull]
	private DAVtq _vtq;
	/// <summary>
	/// Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item. Null reference when Exception is not null.</summary>
	[Description("Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item. Null reference when Exception is not null.")]
	[DefaultValue(null)]
	[DisplayName("VTQ")]
	[ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[PropertyBehavior(true)]
	public new DAVtq Vtq
	{
	  [Pure]
	  [ThrowsNothing]
	  get
	  {
		return this._vtq;
	  }

	  // ValidateVtq runs before the store, so if an override throws, the old Vtq is kept. Null
	  // passes the base check.
	  [Throws(typeof(global::System.ArgumentException))]
	  set
	  {
		this.ValidateVtq(value);

		this._vtq = value;
	  }
	}

	#endregion // "Vtq" Property

	#region Object Identity

	/// <summary>
	/// Checks this instance for equality of its contents with another instance.</summary>
	/// <param name = "obj">
	/// The other instance.</param>
	/// <returns>
	/// True if equal.</returns>
	[ThrowsNothing]
	public override bool Equals(object obj)
	{
		// Requires the exact same runtime type, so a derived instance never equals a base one. The
		// comparison then continues in the protected Equals.
		if (obj == null || this.GetType() != obj.GetType())
			return false;

		EasyDAItemChangedEventArgs other = (EasyDAItemChangedEventArgs) obj;

		return this.Equals(other);
	}

	/// <summary>
	/// Gets the hash code.</summary>
	/// <returns>
	/// The hash code.</returns>
	[ThrowsNothing]
	public override int GetHashCode()
	{

	  // Arguments is never null and is hashed directly. Vtq can be null and is hashed through the
	  // helper. XOR joins these with the base hash.
	  return base.GetHashCode()
			 ^ this.Arguments.GetHashCode()

			 ^ ObjectUtilities.GetHashCode(this.Vtq)
		;
	}

	/// <summary>
	/// Gets the text string representation of this instance.</summary>
	/// <returns>
	/// The text string representation of this instance.</returns>
	[ThrowsNothing]
	public override string ToString()
	{
		// Produces an optional "[state] " prefix followed by the exception message, the VTQ, or
		// the base text, in that order of precedence. For example, state 7 and an exception
		// message "Timeout" give "[7] *** Timeout".
		string stateString;

		if (this.Arguments.State == null)
			stateString = "";
		else
			stateString = string.Format(CultureInfo.CurrentCulture, "[{0}] ", this.Arguments.State);

		if (this.Exception != null)
			return stateString + string.Format(CultureInfo.CurrentCulture, "*** {0}", this.Exception.Message);

		if (this.Vtq != null)
			return stateString + string.Format(CultureInfo.CurrentCulture, "{0}", this.Vtq);

		return stateString + base.ToString();
	}
	/// <summary>
	/// Writes the base data first, then adds the entries "Arguments" and "Vtq". The deserialization
	/// constructor reads the same names back, so renaming either one stops older serialized data
	/// from loading.
	/// </summary>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);

		info.AddValue("Arguments", this.Arguments);
		info.AddValue("Vtq", this.Vtq);
	}

	/// <summary>
	/// Returns a deep clone of the event arguments.</summary>
	/// <returns>
	/// Deep clone of the event arguments.</returns>
	[NotNull]
	[ThrowsNothing]
	private EasyDAItemChangedEventArgs DeepClone()
	{
		// Uses the copy constructor, so the clone gets its own Arguments and Vtq objects.
		return new EasyDAItemChangedEventArgs(this);
	}

	[ThrowsNothing]
	public override object Clone()
	{
		return this.DeepClone();
	}
	#endregion // Object Identity

	#region _EasyDAItemChangedEventArgs Members

	/// <summary>
	/// COM clients get the same text as ToString.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ThrowsNothing]
	string _EasyDAItemChangedEventArgs.DisplayString
	{
		get
		{
			return this.ToString();
		}
	}

	// ReSharper disable RedundantOverridenMember
	Type _EasyDAItemChangedEventArgs.GetType()
	{
		// Gives COM clients the runtime type of the instance.
		return base.GetType();
	}
	// ReSharper restore RedundantOverridenMember

	#endregion // _EasyDAItemChangedEventArgs Members
} // class EasyDAItemChangedEventArgs
} // namespace BriviNex.EasyOpc.DataAccess.OperationModel

#pragma warning restore 1591
