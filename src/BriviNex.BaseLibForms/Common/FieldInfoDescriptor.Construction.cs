using System;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common
{
	// The constructor of FieldInfoDescriptor; the rest of the class is in FieldInfoDescriptor.cs.
	internal partial class FieldInfoDescriptor
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FieldInfoDescriptor"/> class for a field.
		/// </summary>
		/// <param name="fieldInfo">The field.</param>
		/// <param name="addedAttributes">The attributes added to those of the field. Can be <b>null</b>.</param>
		/// <param name="setReadOnly">Whether the property is read-only (a constant field always is).</param>
		public FieldInfoDescriptor([NotNull] FieldInfo fieldInfo, [CanBeNull, ItemNotNull] Attribute[] addedAttributes, bool setReadOnly)
			: base(Always.PassThroughNonNull(fieldInfo, nameof(fieldInfo)).Name,
				AttributeUtilities.AddAttributes(fieldInfo.GetCustomAttributes(typeof(Attribute), true).Cast<Attribute>().ToArray(),
					addedAttributes))
		{
			_fieldInfo = fieldInfo;
			_asReadOnly = setReadOnly;
		}
	}
}
