using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common
{
	/// <summary>
	///   Similar to <see cref="ReferencedEnumDescriptionAttribute" />, however generic: it works for any property of any referenced type.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	[ComVisible(false)]
	public sealed class ReferencedDescriptionAttribute : DescriptionAttribute
	{
		/// <summary>
		///   Initializes a new instance of the <see cref="ReferencedDescriptionAttribute" /> class.
		/// </summary>
		/// <param name="referencedType">Type of the referenced.</param>
		/// <param name="propertyName">Name of the property.</param>
		public ReferencedDescriptionAttribute([NotNull] Type referencedType, [NotNull] string propertyName)
		{
			Always.RequiresNotNull(referencedType, nameof(referencedType));
			Always.RequiresNotNull(propertyName, nameof(propertyName));
			ReferencedType = referencedType;
			PropertyName = propertyName;

			// Stays null unless the referenced property exists and carries a non-empty
			// description, so a bad name or an undescribed property leaves this attribute with no
			// description instead of throwing.
			string descriptionValue = null;
			// We don't construct instance of the referencedType here, just look at its static metadata.
			var propertyDescriptor = TypeDescriptor.GetProperties(referencedType)[propertyName];
			if (propertyDescriptor != null)
			{
				// The indexer yields null when the property has no DescriptionAttribute, hence the
				// check below.
				var descriptionAttribute = (DescriptionAttribute)propertyDescriptor.Attributes[typeof(DescriptionAttribute)];
				if (descriptionAttribute != null)
				{
					if (!String.IsNullOrEmpty(descriptionAttribute.Description))
					{
						descriptionValue = descriptionAttribute.Description;
					}
				}
			}

			// The lookup runs once, at construction, so the text is fixed from then on.
			DescriptionValue = descriptionValue;
		}

		/// <summary>
		///   Type of the referenced.
		/// </summary>
		[NotNull]
		public Type ReferencedType { get; }

		/// <summary>
		///   Name of the property.
		/// </summary>
		[NotNull]
		public string PropertyName { get; }

		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Checks that this instance still derives from DescriptionAttribute, which designers
			// read for the description text.
			Invariant.AlwaysIsInheritedFrom<DescriptionAttribute>(this);
			Invariant.Always(ReferencedType != null);
			Invariant.Always(PropertyName != null);
		}
	}
}
