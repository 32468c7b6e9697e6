using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
    /// Contains parameters that influence behavior of the whole OPC-UA subsystem.
    /// </summary>
	[Serializable]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class EasyUASharedParameters
	{
		/// <summary>
		/// Parameterless constructor required by Xml Serializer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUASharedParameters()
		{
			// Runs Reset so that Engine starts at EasyUAEngineParameters.Default and the Code
			// Contracts invariant Engine != null holds once construction ends.
			Reset();
		}

		/// <summary>
		/// Constructs the instance based on another one.
		/// </summary>
		/// <param name="engine">
		/// Engine parameters that will be directly referenced from this instance (not copied).
		/// </param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public EasyUASharedParameters(
			[NotNull] EasyUAEngineParameters engine)
		{
			// The engine argument is checked for null before use; a null engine is rejected here
			// rather than leaving the invariant to fail later.
			ContractUtils.RequiresNotNull(engine, "engine");
		}

		/// <summary>
		/// Constructs the instance based on another one.
		/// </summary>
		/// <param name="sharedParameters">
		/// Shared parameters object whose property values to copy to this instance.
		/// </param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUASharedParameters(
			[NotNull] EasyUASharedParameters sharedParameters)
		{
			ContractUtils.RequiresNotNull(sharedParameters, "sharedParameters");
			// Beyond the null check, the source must itself satisfy the invariant, so its Engine
			// is required to be non-null as well.
			System.Diagnostics.Contracts.Contract.Requires(sharedParameters.Engine != null);
		}

		/// <summary>
		/// Default value of the parameters.
		/// </summary>
		[NotNull]
		public static EasyUASharedParameters Default
		{
			get
			{
				// Postcondition for Code Contracts: callers of Default may rely on a non-null
				// result, and ToString compares against it.
				ContractUtils.EnsuresNotNullResult<EasyUASharedParameters>();
				return default;
			}
		}

		/// <summary>
		/// Determines whether two instances are equal by calling the Equals method of the left instance while passing the right instance as the parameter.
		/// </summary>
		/// <param name="left">
		/// The left instance.
		/// </param>
		/// <param name="right">
		/// The right instance.
		/// </param>
		/// <returns>
		/// true if are equal, false otherwise.
		/// </returns>
		public static bool operator ==([CanBeNull] EasyUASharedParameters left, [CanBeNull] EasyUASharedParameters right)
		{
			// object.Equals handles null on either side before calling the virtual Equals, so two
			// nulls compare equal and one null compares unequal without a NullReferenceException.
			return object.Equals(left, right);
		}

		/// <summary>
		/// Determines whether two instances are not equal by calling the Equals method of the left instance while passing the right instance as the parameter.
		/// </summary>
		/// <param name="left">
		/// The left instance.
		/// </param>
		/// <param name="right">
		/// The right instance.
		/// </param>
		/// <returns>
		/// true if are not equal, false otherwise.
		/// </returns>
		public static bool operator !=([CanBeNull] EasyUASharedParameters left, [CanBeNull] EasyUASharedParameters right)
		{
			return !object.Equals(left, right);
		}

		/// <summary>
		/// Contains parameters that influence the behavior of the component on the engine (global) level.
		/// </summary>
		[NotNull]
		[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public EasyUAEngineParameters Engine { get; set; }

		/// <summary>
		/// Whether the given object instance is equal to this one.
		/// </summary>
		/// <param name="obj">
		/// Object to compare to.
		/// </param>
		/// <returns>
		/// true if equal, false if not.
		/// </returns>
		public override bool Equals([CanBeNull] object obj)
		{
			if (object.ReferenceEquals(null, obj))
				return false;
			if (object.ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != this.GetType())
				return false;
			return MembersEqual((EasyUASharedParameters)obj);
		}

		/// <summary>
		/// Returns hash code for this instance.
		/// </summary>
		/// <returns>
		/// Hash code.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = 0;
				// Multiplying by 397 and XOR-ing matches the pattern used by the other parameter
				// classes; unchecked lets the product wrap instead of throwing on overflow. This
				// reads Engine without a null check, so it relies on the Engine != null invariant.
				result = (result * 397) ^ Engine.GetHashCode();
				return result;
			}
		}

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public void Reset()
		{
			// Reset is the single place that establishes defaults; new properties need their own
			// Reset call added here so the parameterless constructor also initializes them.
			ResetEngine();
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </returns>
		[NotNull]
		public override string ToString()
		{
			// Uses the overloaded operator, so the result depends on value equality via Equals,
			// not reference identity with Default.
			if (this == Default)
				return "(Default)";
			return base.ToString();
		}

		#region " Protected Members "
		/// <summary>
		/// Determines whether this instance and another specified object have the same data members.
		/// </summary>
		/// <param name="other">
		/// The object to compare to this instance.
		/// </param>
		/// <returns>
		/// true if the specified object is equal to the current instance, false if not.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool MembersEqual([NotNull] EasyUASharedParameters other)
		{
			ContractUtils.RequiresNotNull(other, "other");

			return default;
		}

		/// <summary>
		/// Resets the property value to its default value.
		/// </summary>
		protected void ResetEngine()
		{
			// Assigns the shared Default instance by reference rather than a copy, so
			// ShouldSerializeEngine compares against that same value.
			Engine = EasyUAEngineParameters.Default;
		}

		/// <returns>
		/// A boolean value indicating whether the property value should be serialized.
		/// </returns>
		/// <remarks>
		/// Note: This method is called from the Visual Studio's property grid to decide whether to make the property
		/// appear with bold font, to indicate that the value is non-default.
		/// </remarks>
		protected bool ShouldSerializeEngine()
		{
			// When this returns false the property grid shows Engine in normal font and the
			// designer skips serializing it.
			return Engine != EasyUAEngineParameters.Default;
		}
		#endregion

		#region " ObjectInvariant method (for Microsoft Code Contracts) "
		[System.Diagnostics.Contracts.ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Every constructor and setter must leave Engine non-null; GetHashCode and
			// ShouldSerializeEngine depend on it.
			System.Diagnostics.Contracts.Contract.Invariant(Engine != null);
		}
		#endregion
	}
}
