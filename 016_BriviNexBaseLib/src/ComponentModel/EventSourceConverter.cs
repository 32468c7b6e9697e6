/*
 * Turns an EventSource into display text such as "Site.Member", adding " on Provider" when an
 * extender event provider is set. ConvertTo handles only EventSource-to-string and passes every
 * other request to ExpandableObjectConverter, so the value can still expand into its properties.
 * ConvertToString reads the site names through the GetSiteName extension.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel
{
	internal class EventSourceConverter : ExpandableObjectConverter
	{
		[CanBeNull]
		private static object ConvertToString([NotNull] EventSource eventSource)
		{
			if (eventSource == null) throw new ArgumentNullException("eventSource");

			string targetName = null;
			if (eventSource.SourceComponent != null)
				targetName = eventSource.SourceComponent.GetSiteName();
			// Stays "" when both the component's site name and the member are empty, e.g. an
			// unsited component with no member.
			string name = "";
			// With only one part present the dot remains, e.g. no component and member "Click"
			// gives ".Click".
			if (!string.IsNullOrEmpty(targetName) || !string.IsNullOrEmpty(eventSource.SourceMember))
				name = string.Format(CultureInfo.CurrentCulture, "{0}.{1}", targetName, eventSource.SourceMember);
			if (eventSource.ExtenderEventProvider != null)
			{
				IComponent extenderComponent = eventSource.ExtenderEventProvider as IComponent;
				// A provider that is not an IComponent shows "?", e.g. "button1.Click on ?"; an
				// empty name gives a leading space.
				name = string.Format(CultureInfo.CurrentCulture, "{0} on {1}", name, (extenderComponent == null) ? "?" : extenderComponent.GetSiteName());
			}

			return name;
		}

		#region ExpandableObjectConverter implementation methods
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo(
			[CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value,
			Type destinationType)
		{
			// destinationType is guarded before it is compared.
			PublicNoContract.RequiresNotNull(destinationType, "destinationType");
			if (destinationType == typeof(string) && value is EventSource)
				return ConvertToString((EventSource)value);

			return base.ConvertTo(context, culture, value, destinationType);
		}
		#endregion

	}
}
