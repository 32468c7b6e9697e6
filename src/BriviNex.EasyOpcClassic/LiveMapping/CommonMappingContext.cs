using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.LiveMapping
{
	/// <summary>
	/// A mapping context that contains mostly OPC-related static parameters for mapping.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class CommonMappingContext : AbstractMappingContext
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		protected CommonMappingContext()
			: this((ServerDescriptor)null)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		protected CommonMappingContext([NotNull] CommonMappingContext template)
			: base(Always.PassThroughNonNull(template, nameof(template)))
		{
			// The descriptor is copied rather than shared, so changing the template's descriptor
			// later does not affect contexts made from it. A null descriptor stays null.
			this.ServerDescriptor = template.ServerDescriptor == null ? null : new ServerDescriptor(template.ServerDescriptor);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		protected CommonMappingContext([CanBeNull] ServerDescriptor serverDescriptor)
		{
			this.ServerDescriptor = serverDescriptor;
		}

		#endregion

		#region Operator overloads

		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="left">Left operand.</param>
		/// <param name="right">Right operand.</param>
		/// <returns><b>true</b> if the operands are equal, <b>false</b> otherwise.</returns>
		public static bool operator ==([CanBeNull] CommonMappingContext left, [CanBeNull] CommonMappingContext right)
		{
			// Uses object.Equals, which handles null operands and then calls the virtual Equals
			// override.
			return Equals(left, right);
		}

		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="left">Left operand.</param>
		/// <param name="right">Right operand.</param>
		/// <returns><b>false</b> if the operands are equal, <b>true</b> otherwise.</returns>
		public static bool operator !=([CanBeNull] CommonMappingContext left, [CanBeNull] CommonMappingContext right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the descriptor for an OPC server.
		/// </summary>
		[CanBeNull]
		public ServerDescriptor ServerDescriptor { [Pure] get; set; }

		#endregion

		#region Overrides

		#region Object

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>Boolean value indicating whether this instance is value-equal to the other instance.</returns>
		public override bool Equals(object? obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			// An exact type match is required, which keeps Equals symmetric across subclasses.
			if (obj.GetType() != this.GetType()) return false;
			return this.Equals((CommonMappingContext) obj);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// The multiplier 397 mixes the base hash with the descriptor hash. With unchecked,
				// an overflow wraps around instead of throwing. A null descriptor contributes 0.
				return (base.GetHashCode() * 397) ^ (this.ServerDescriptor?.GetHashCode() ?? 0);
			}
		}

		#endregion
		#endregion

		#region Public methods

		/// <summary>
		/// Applies the specified mapping definition to this mapping context.
		/// </summary>
		/// <param name="memberMappingDefinition">The member mapping definition that contains additional information about
		/// what and how is being mapped.</param>
		public override void ApplyMemberMappingDefinition(AbstractMemberMappingDefinition memberMappingDefinition)
		{
			Always.RequiresNotNull(memberMappingDefinition, nameof(memberMappingDefinition));

			// The base definition is applied first, and then the server attribute, if there is
			// one, overrides the descriptor.
			base.ApplyMemberMappingDefinition(memberMappingDefinition);

			// The cast assumes the definition derives from CommonMemberMappingDefinition. Any
			// other type throws InvalidCastException.
			var serverAttribute = ((CommonMemberMappingDefinition) memberMappingDefinition).ServerAttribute;
			if (serverAttribute != null)
			{
				// A non-null UrlString takes precedence. In that case MachineName and ServerClass
				// must both be null, otherwise a MappingException is thrown.
				if (serverAttribute.UrlString != null)
				{
					// URL is specified - assign accordingly and leave
					if (serverAttribute.MachineName != null || serverAttribute.ServerClass != null)
						throw new MappingException(Resource1.CommonMappingContext_ApplyMemberMappingDefinition_CannotCombineMachineNameOrServerClassWithUrlStringInServerAttribute);
					this.ServerDescriptor = new ServerDescriptor(serverAttribute.UrlString);
				}
				else
				{
					// Apply the specific parameters
					var machineName = serverAttribute.MachineName ?? ServerAttribute.DefaultMachineName;
					// ServerClass is required in the machine/class form. A null machine name falls
					// back to DefaultMachineName, but a null class is an error.
					var serverClass = serverAttribute.ServerClass;
					if (serverClass == null)
						throw new MappingException(Resource1.MappingContext_ApplyMemberMappingDefinition_ServerAttributeMissingServerClass);
					this.ServerDescriptor = new ServerDescriptor(machineName, serverClass);
				}
			}
		}

		#endregion

		#region Protected implementation of Equals()

		/// <summary>
		/// Determines whether the specified <see cref="CommonMappingContext"/> is equal to this instance.
		/// </summary>
		/// <param name="other">The mapping context to compare to.</param>
		/// <returns>Boolean value indicating whether this instance is value-equal to the other instance.</returns>
		protected bool Equals([NotNull] CommonMappingContext other)
		{
			Always.RequiresNotNull(other, nameof(other));
			// Both the base state and the descriptor must match. object.Equals treats two null
			// descriptors as equal.
			return base.Equals(other) && object.Equals(this.ServerDescriptor, other.ServerDescriptor);
		}

		#endregion
	}
}
