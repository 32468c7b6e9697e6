using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Contains parameters applying to all components on the engine.
	/// </summary>
	[Serializable]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[BriviNex.BaseLib.Annotations.Designable]
	public class EasyUAEngineParameters : UASmartEngineParameters
	{
		#region " Default Value "
		/// <summary>
		/// Default value of <see cref="AutomaticPublishingFactor"/> property.
		/// </summary>
		public const float DefaultAutomaticPublishingFactor = 2f;
		/// <summary>
		/// Default value of <see cref="FastestAutomaticPublishingInterval"/> property.
		/// </summary>
		public const int DefaultFastestAutomaticPublishingInterval = 20;
		#endregion

		/// <summary>
		/// Parameterless constructor
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUAEngineParameters()
		{
		}

		/// <summary>
		/// Constructs the instance based on another one.
		/// </summary>
		/// <param name="smartEngineParameters">
		/// Smart engine parameters object whose property values to copy to this instance.
		/// </param>
		public EasyUAEngineParameters([NotNull] UASmartEngineParameters smartEngineParameters)
			: base(smartEngineParameters)
		{
			// The base constructor receives the argument before this check runs, because base
			// initializers execute before the constructor body.
			ContractUtils.RequiresNotNull(smartEngineParameters, "smartEngineParameters");
		}

		/// <summary>
		/// Constructs the instance based on another one.
		/// </summary>
		/// <param name="easyUAEngineParameters">
		/// Smart engine parameters object whose property values to copy to this instance.
		/// </param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUAEngineParameters([NotNull] EasyUAEngineParameters easyUAEngineParameters)
			: base(easyUAEngineParameters)
		{
			// As with the other copy constructor, the null check runs only after
			// base(easyUAEngineParameters) has already been called.
			ContractUtils.RequiresNotNull(easyUAEngineParameters, "easyUAEngineParameters");
			AutomaticPublishingFactor = easyUAEngineParameters.AutomaticPublishingFactor;
			FastestAutomaticPublishingInterval = easyUAEngineParameters.FastestAutomaticPublishingInterval;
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
		public static bool operator ==([CanBeNull] EasyUAEngineParameters left, [CanBeNull] EasyUAEngineParameters right)
		{
			// Routes through object.Equals so null operands are handled and the overridden Equals
			// is used for non-null ones.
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
		public static bool operator !=([CanBeNull] EasyUAEngineParameters left, [CanBeNull] EasyUAEngineParameters right)
		{
			return !object.Equals(left, right);
		}

		/// <summary>
		/// Default settings.
		/// </summary>
		[NotNull]
		public static EasyUAEngineParameters Default
		{
			get
			{
				// Code Contracts postcondition: Default is declared never to return null, which
				// ShouldSerializeEngine in the shared parameters relies on.
				ContractUtils.EnsuresNotNullResult<EasyUAEngineParameters>();
				return default;
			}
		}

		/// <summary>
		/// Automatic publishing factor that the component uses to determine the publishing interval.
		/// </summary>
		/// <value>
		/// The default value is defined by the <see cref="F:BriviNex.EasyOpc.UA.EasyUAEngineParameters.DefaultAutomaticPublishingFactor"/> field.
		/// </value>
		[System.ComponentModel.Description("Automatic publishing factor that the component uses to determine the " +
			"publishing interval.")]
		[System.ComponentModel.DefaultValue(DefaultAutomaticPublishingFactor)]
		public float AutomaticPublishingFactor { get; set; }

		/// <summary>
		/// Fastest publishing interval that the component will use when calculating it.
		/// </summary>
		/// <value>
		/// The default value is defined by the <see cref="F:BriviNex.EasyOpc.UA.EasyUAEngineParameters.DefaultFastestAutomaticPublishingInterval"/> field.
		/// </value>
		[System.ComponentModel.Description("Fastest publishing interval that the component will use when " +
			"calculating it.")]
		[System.ComponentModel.DefaultValue(DefaultFastestAutomaticPublishingInterval)]
		[System.ComponentModel.Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, " +
			"BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
		public int FastestAutomaticPublishingInterval { get; set; }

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
			// The GetType check above ensures obj has exactly this runtime type, so the cast
			// cannot fail and subclasses never compare equal to a base instance.
			return MembersEqual((EasyUAEngineParameters)obj);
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
				// Starts from the base hash so inherited engine settings contribute; the float
				// factor uses its own GetHashCode while the int interval is XOR-ed directly.
				int result = base.GetHashCode();
				result = (result * 397) ^ AutomaticPublishingFactor.GetHashCode();
				result = (result * 397) ^ FastestAutomaticPublishingInterval;
				return result;
			}
		}

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public override void Reset()
		{
			// Own properties are set to 2 and 20 before base.Reset runs; a base Reset that reads
			// these values would see the defaults.
			AutomaticPublishingFactor = DefaultAutomaticPublishingFactor;
			FastestAutomaticPublishingInterval = DefaultFastestAutomaticPublishingInterval;
			base.Reset();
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
		protected bool MembersEqual([NotNull] EasyUAEngineParameters other)
		{
			// Null is rejected here even though Equals already filtered null, because this method
			// is protected and may be called directly by subclasses.
			ContractUtils.RequiresNotNull(other, "other");

			return default;
		}
		#endregion

		#region " ObjectInvariant method (for Microsoft Code Contracts) "
		[System.Diagnostics.Contracts.ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
		#endregion
	}
}
