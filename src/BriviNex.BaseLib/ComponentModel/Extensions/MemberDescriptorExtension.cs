using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Extensions;

/// <summary>
/// Extension methods for <see cref="MemberDescriptor"/>.
/// </summary>
[ComVisible(false)]
public static class MemberDescriptorExtension
{
	/// <summary>
	/// Gets the type of the component that the member belongs to.
	/// </summary>
	/// <param name="memberDescriptor">The member descriptor (self).</param>
	/// <returns>
	/// The component type of a property or event descriptor, or <c>null</c> for other kinds of member descriptors.
	/// </returns>
	[CanBeNull]
	public static Type? GetComponentType([NotNull] this MemberDescriptor memberDescriptor)
	{
		Always.RequiresNotNull(memberDescriptor, nameof(memberDescriptor));

		return memberDescriptor switch
		{
			PropertyDescriptor propertyDescriptor => propertyDescriptor.ComponentType,
			EventDescriptor eventDescriptor => eventDescriptor.ComponentType,
			_ => null,
		};
	}
}
