/*
 * Renders a ValueTarget as site.path text, extended with "on" and the extender provider's site
 * name when one is set. Before formatting, it passes the target and this converter's set of
 * already-seen objects to TypeConverterUtilities.AutoExpand. Any other conversion falls back to
 * ExpandableObjectConverter.
 */
namespace BriviNex.BaseLib.ComponentModel.Referencing.Internal
{
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics;

#endregion

internal class ValueTargetConverter : ExpandableObjectConverter
{
	/// <summary>
	/// Compared by reference, so distinct targets that are Equal are tracked separately. The set
	/// lives as long as this converter instance.
	/// </summary>
	[NotNull, ItemNotNull]
	private readonly HashSet<object> _autoExpandedObjects = new HashSet<object>(ReferenceEqualityComparer<object>.Default);

	[NotNull]
	private readonly object _serialize = new object();

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	[CanBeNull]
	private static object ConvertToString([NotNull] ValueTarget valueTarget)
	{
		// Evaluate
		string componentSiteName = null;
		if (valueTarget.TargetComponent != null)
		{
			componentSiteName = valueTarget.TargetComponent.GetSiteName();
		}

		string result = "";
		// Same rules as for event sources: path Value with no site gives .Value, and an empty
		// string results when both are empty.
		if (! string.IsNullOrEmpty(componentSiteName) || ! string.IsNullOrEmpty(valueTarget.TargetPath))
		{
			result = string.Format(CultureInfo.CurrentCulture, "{0}.{1}", componentSiteName, valueTarget.TargetPath);
		}

		if (valueTarget.ExtenderProvider != null)
		{
			IComponent extenderComponent = valueTarget.ExtenderProvider as IComponent;
			result = string.Format(CultureInfo.CurrentCulture, "{0} on {1}", result, extenderComponent == null ? "??" : extenderComponent.GetSiteName());
		}

		return result;
	}

	public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
	{
		if (destinationType == typeof(string))
		{
			if (value is ValueTarget valueTarget)
			{
				// HashSet is not thread-safe, so calls sharing this converter instance are
				// serialized around AutoExpand. Formatting itself runs outside the lock.
				lock (this._serialize)
				{
					TypeConverterUtilities.AutoExpand(context, valueTarget, this._autoExpandedObjects);
				}
				return ConvertToString(valueTarget);
			}
		}
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
}
