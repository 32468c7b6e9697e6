/*
 * Derives column settings from member attributes and builds selectors and arguments objects for
 * ManageDataColumns and AddRows. When an attribute is missing, the value falls back to the
 * caller's default or to the member name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Linking.Internal;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
	// Purely static helper methods
	public partial class LivePointDataView
	{
		#region Helper methods

		/// <summary>
		/// The header is DisplayAttribute's short name when one is given, otherwise the member
		/// name.
		/// </summary>
		[NotNull]
		private static string GetHeaderText([NotNull] MemberInfo memberInfo)
		{
			var shortName = memberInfo.GetCustomAttribute<DisplayAttribute>(true)?.GetShortName();
			// ReSharper disable once ConstantConditionalAccessQualifier
			return shortName ?? memberInfo.Name;
		}

		/// <summary>
		/// Keeps the public instance data members that DisplayField accepts.
		/// </summary>
		[NotNull]
		private static IEnumerable<MemberInfo> GetDisplayFields([NotNull] Type type, bool defaultDisplay)
		{
			return type.GetDataMembers(BindingFlags.Public | BindingFlags.Instance).Where(info => DisplayField(info, defaultDisplay));
		}

		/// <summary>
		/// Uses ColumnDisplayAttribute's pixel width when the attribute is present and the width is
		/// set, otherwise the default.
		/// </summary>
		private static int GetMinimumWidth([NotNull] MemberInfo memberInfo, int defaultValue)
		{
			var columnDisplayAttribute = memberInfo.GetCustomAttribute<ColumnDisplayAttribute>(true);
			if (columnDisplayAttribute is null)
				// There is no special setting applicable
				return defaultValue;
			return columnDisplayAttribute.GetMinimumWidthInPixels() ?? defaultValue;
		}

		private static int GetOrder([NotNull] MemberInfo memberInfo, int defaultValue)
		{
			var displayAttribute = memberInfo.GetCustomAttribute<DisplayAttribute>(true);
			if (displayAttribute is null)
				// There is no special setting applicable
				return defaultValue;
			return displayAttribute.GetOrder() ?? defaultValue;
		}

		[NotNull]
		private static string GetTooltipText([NotNull] MemberInfo memberInfo)
		{
			var descriptionAttribute = memberInfo.SelectSingleCustomAttribute<DescriptionAttribute>();
			return descriptionAttribute?.Description ?? "";
		}

		/// <summary>
		/// Example: a member named Level in an Arguments column whose direction is not exactly
		/// Input, with the quoted fallback "", gives Level;"". Input-only members, other column
		/// kinds and a null fallback keep the bare name. If the direction lookup throws
		/// MemberLinkingException, the default direction value goes through the same comparison.
		/// </summary>
		[NotNull]
		private static string MakeResultValueSelector(
			[NotNull] Type type, [NotNull] MemberInfo memberInfo, PointDataColumnKind columnKind, [CanBeNull] string selectorForOutputOnFailure)
		{
			var resultValueSelector = memberInfo.Name;
			if ((selectorForOutputOnFailure is not null) && (columnKind == PointDataColumnKind.Arguments))
			{
				var directions = default(ArgumentDirections);
				try
				{
					directions = ArgumentLinkingUtilities.DetermineDirections(type, new[] {memberInfo.Name}, false);
				}
				catch (MemberLinkingException)
				{
					// NOP
				}

				if (directions != ArgumentDirections.Input)
				{
					resultValueSelector += ";" + selectorForOutputOnFailure;
				}
			}
			return resultValueSelector;
		}

		/// <summary>
		/// Returns null when there is no service or the service does not support the point type;
		/// otherwise returns a new instance of the service's arguments type. DataRowEntry treats
		/// null read or subscribe arguments as absent.
		/// </summary>
		[CanBeNull]
		private static object? InstantiateArguments([CanBeNull] IOperatePointService? operatePointService, [NotNull] Type pointType)
		{
			if (operatePointService is null)
				return null;
			if (!operatePointService.Supports(pointType))
				return null;
			return ObjectUtilities.Instantiate(operatePointService.GetArgumentsType(pointType));
		}

		/// <summary>
		/// Releases the row and reports whether that changed its overridden state. That result
		/// decides whether command states must be refreshed.
		/// </summary>
		private static bool RowLeaveSpecialStates([NotNull] DataRowEntry dataRowEntry)
		{
			var oldIsOverriden = dataRowEntry.IsOverriden;
			dataRowEntry.Release();
			return dataRowEntry.IsOverriden != oldIsOverriden;
		}

		/// <summary>
		/// Shows the grid's current row count in the status bar. It is called after each row change
		/// and on Load.
		/// </summary>
		private void UpdateStatusRowCount()
		{
			pointCountToolStripStatusLabel.Text = String.Format(CultureInfo.CurrentCulture,
				"Rows: {0}", dataGridView.RowCount);
		}
		#endregion
	}
}
