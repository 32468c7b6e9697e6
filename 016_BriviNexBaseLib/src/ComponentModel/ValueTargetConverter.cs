/*
 * Turns a ValueTarget into display text such as "Site.Path", adding " on Provider" when an
 * extender provider is set. Before building that text, it asks TypeConverterUtilities.AutoExpand
 * to expand the value, passing the instance's shared set of objects. All other conversions go to
 * ExpandableObjectConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.Serialization.Json;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel
{
	internal class ValueTargetConverter : ExpandableObjectConverter
	{
		#region Private methods
		/// <summary>
		/// Passed to AutoExpand on every ValueTarget-to-string conversion by this converter
		/// instance; the invariant below requires it to be non-null.
		/// </summary>
		[NotNull]
		private readonly HashSet<object> _autoExpandedObjects;

		[CanBeNull]
		private static object ConvertToString([NotNull] ValueTarget valueTarget)
		{
			if (valueTarget == null) throw new ArgumentNullException("valueTarget");

			string targetName = null;
			if (valueTarget.TargetComponent != null)
				targetName = valueTarget.TargetComponent.GetSiteName();
			string name = "";
			// Example: a component sited as "grid1" with path "Rows" yields "grid1.Rows"; a
			// missing site name still keeps the dot, as in ".Rows".
			if (!string.IsNullOrEmpty(targetName) || !string.IsNullOrEmpty(valueTarget.TargetPath))
				name = string.Format(CultureInfo.CurrentCulture, "{0}.{1}", targetName, valueTarget.TargetPath);
			if (valueTarget.ExtenderProvider != null)
			{
				IComponent extenderComponent = valueTarget.ExtenderProvider as IComponent;
				// The provider's site name is appended, or "?" when the provider is not an
				// IComponent.
				name = string.Format(CultureInfo.CurrentCulture, "{0} on {1}", name, (extenderComponent == null) ? "?" : extenderComponent.GetSiteName());
			}

			return name;
		}
		#endregion

		#region ComponentModel overrides
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo(
			[CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value,
			Type destinationType)
		{
			PublicNoContract.RequiresNotNull(destinationType, "destinationType");
			if (destinationType == typeof(string) && value is ValueTarget)
			{
				// Expansion runs before the text is produced, so it happens each time a
				// ValueTarget is shown as a string.
				TypeConverterUtilities.AutoExpand(context, value, _autoExpandedObjects);
				return ConvertToString((ValueTarget)value);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
		#endregion

		/// <summary>
		/// Code Contracts treats this method as the class invariant, checked only when contract
		/// checking is enabled.
		/// </summary>
		[ContractInvariantMethod]
		private void ObjectInvariant()
		{
			Contract.Invariant(_autoExpandedObjects != null);
		}
	}
}
