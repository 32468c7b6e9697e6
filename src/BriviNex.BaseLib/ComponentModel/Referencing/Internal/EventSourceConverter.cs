/*
 * Renders an EventSource as one line of text while keeping it expandable, and leaves every other
 * conversion to ExpandableObjectConverter. The text is built from the source component's site
 * name, the member name and, when present, the extender provider.
 */
namespace BriviNex.BaseLib.ComponentModel.Referencing.Internal
{
#region Using directives

using System;
using System.ComponentModel;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

#endregion

internal class EventSourceConverter : ExpandableObjectConverter
{
	[CanBeNull]
	private static object ConvertToString([NotNull] EventSource eventSource)
	{
		// Evaluate
		string componentSiteName = null;
		if (eventSource.SourceComponent != null)
		{
			componentSiteName = eventSource.SourceComponent.GetSiteName();
		}

		string result = "";
		// Site button1 with member Click gives button1.Click. A member alone gives .Click, and
		// neither leaves an empty string.
		if (! string.IsNullOrEmpty(componentSiteName) || ! string.IsNullOrEmpty(eventSource.SourceMember))
		{
			result = string.Format(CultureInfo.CurrentCulture, "{0}.{1}", componentSiteName, eventSource.SourceMember);
		}

		// Appends the provider's site name after "on", or ?? when the provider is not an
		// IComponent, e.g. button1.Click on toolTip1. With no site or member the text starts with
		// a space.
		if (eventSource.ExtenderEventProvider != null)
		{
			IComponent extenderComponent = eventSource.ExtenderEventProvider as IComponent;
			result = string.Format(CultureInfo.CurrentCulture, "{0} on {1}", result, extenderComponent == null ? "??" : extenderComponent.GetSiteName());
		}

		return result;
	}

	public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
	{
		if (destinationType == typeof(string))
		{
			if (value is EventSource eventSource)
			{
				return ConvertToString(eventSource);
			}
		}
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
}
