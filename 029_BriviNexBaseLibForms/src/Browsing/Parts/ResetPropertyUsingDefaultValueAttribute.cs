namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	/// <summary>
	/// Used to filter properties to be reset when using <see cref="CSharpUtilsExtensionMethods.ResetPropertiesUsingDefaultAttributes"/> method.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	[ComVisible(false)]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	public sealed class ResetPropertyUsingDefaultValueAttribute : Attribute
	{
		/// <summary>
		/// The ResetPropertyUsingDefaultValueAttribute.Yes. This field is read-only.
		/// </summary>
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly ResetPropertyUsingDefaultValueAttribute Yes =
			new ResetPropertyUsingDefaultValueAttribute(true);

		/// <summary>
		/// The ResetPropertyUsingDefaultValueAttribute.No. This field is read-only.
		/// </summary>
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly ResetPropertyUsingDefaultValueAttribute No =
			new ResetPropertyUsingDefaultValueAttribute(false);

		/// <summary>
		/// Hidden from debugger views; the Reset property exposes the same value.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly bool _reset;

        /// <summary>
		/// The Default value of the ResetPropertyUsingDefaultValueAttribute. This field is read-only.
		/// </summary>
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
		[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly ResetPropertyUsingDefaultValueAttribute Default =
			Yes;

		/// <summary>
		/// Initializes a new instance of the ResetPropertyUsingDefaultValueAttribute class.
		/// </summary>
		/// <param name="reset">When true, the property will be reset using its default value.
		/// When false, the default value of it will be left intact.</param>
		public ResetPropertyUsingDefaultValueAttribute(bool reset)
		{
			_reset = reset;
		}

		/// <summary>
		/// When true, the property will be reset using its default value. When false, the
		/// default value of it will be left intact.
		/// </summary>
		public bool Reset
		{
			get { return _reset; }
		}

		/// <summary>
		/// Override of Object.Equals(object). See Microsoft documentation for details.
		/// </summary>
		[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
		public override bool Equals(object obj)
		{
			// Reference equality first, so comparing an instance with itself skips the type test.
			if (obj == this)
			{
				return true;
			}

            // Any other type or null yields false; two separate instances with the same flag are
            // equal.
            var other = obj as ResetPropertyUsingDefaultValueAttribute;
			return (other != null) && (other.Reset == _reset);
		}

		/// <summary>
		/// Override of Object.GetHashCode(). See Microsoft documentation for details.
		/// </summary>
		public override int GetHashCode()
		{
			// Hash depends only on the flag, matching Equals, so Yes and new(true) hash alike.
			return _reset.GetHashCode();
		}

		/// <summary>
		/// Override of Attribute.IsDefaultAttribute. See Microsoft documentation for details.
		/// </summary>
		public override bool IsDefaultAttribute()
		{
			// Default is Yes, so only attributes built with true count as default; No and
			// new(false) do not.
			return Equals(Default);
		}

		/// <summary>
		/// Defines contracts for objects of this class. </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
	}
}
