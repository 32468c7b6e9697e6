using System.ComponentModel;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
namespace BriviNex.BaseLib.OperationModel;
partial class OperationArguments
{
	#region Public Properties
	/// <summary>
	/// An arbitrary object associated with this operation.
	/// </summary>
	[DataMember]
	[DefaultValue(null)]
	[Description("An arbitrary object associated with the operation.")]
	[DisplayName("State")]
	[PropertyBehavior(true)]
	[ValidValue(null)]
	[ValidValue(1)]
	[ThrowsNothing]
	public object State { get; set; }
	#endregion

	#region Public Property-like Methods

	/// <summary>
	/// Determines whether the specified object is equal to this object.
	/// </summary>
	/// <param name="obj">The object for the comparison.</param>
	/// <returns>
	/// 	<see langword="true" /> if the specified object is equal to this object; otherwise, <see langword="false"/>.
	/// </returns>
	/// <remarks>
	/// <para>
	/// Two object instances are equal if:
	/// </para>
	/// <list type="bullet">
	/// <item><term>They have the same type.</term></item>
	/// <item><term>They have the same value for all properties.</term></item>
	/// </list>
	/// </remarks>
	[ThrowsNothing]
	public override bool Equals(object obj)
	{
		// If parameter is null, or of a different type, return false.
		if ((obj == null) || (GetType() != obj.GetType()))
		{
			// Exact runtime type match is required, so a base instance never equals a derived one
			// even with the same State.
			return false;
		}

		// The cast cannot fail because the runtime types were just found identical.
		OperationArguments a = (OperationArguments) obj;

		// Resolves to the protected typed overload, which compares base data and State by value.
		return Equals(a);
	}

	/// <summary>
	/// Returns the hash code for this instance.
	/// </summary>
	/// <returns>
	/// A 32-bit signed integer that is the hash code for this instance.
	/// </returns>
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// Hashes only State, which is consistent with Equals because equal objects must have equal
		// State; null State is passed straight to the helper.
		return ObjectUtilities.ValueHashCode(this.State);
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>
	/// A new object that is a copy of this instance.
	/// </returns>
	[ThrowsNothing]
	public OperationArguments MemberwiseClone()
	{
		// Shallow copy: State is shared, and in a derived type all its fields are copied as the
		// same references.
		return (OperationArguments) base.MemberwiseClone();
	}

	/// <summary>
	/// Called to setup the <see cref="State"/> property.
	/// </summary>
	/// <param name="state">The new value for the <see cref="State"/> property.</param>
	[Browsable(false)] // Otherwise, a "Notify(State)" line will appear in IntelliSense
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[ThrowsNothing]
	public void SetState(object state)
	{
		// Goes through the property so any future setter logic applies here too.
		State = state;
	}
	#endregion
}
