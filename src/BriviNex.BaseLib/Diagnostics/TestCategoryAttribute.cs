using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics
{
	/// <summary>
	/// Gives the test categories of the element it is placed on (the categories whose tests cover it); see
	/// <see cref="TestCategoryNames"/> for the names.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	[ComVisible(false)]
	public sealed class TestCategoryAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance with the given test categories.
		/// </summary>
		/// <param name="testCategories">The test categories.</param>
		public TestCategoryAttribute([NotNull, ItemNotNull] params string[] testCategories)
		{
			Always.RequiresNotNull(testCategories, nameof(testCategories));
			TestCategories = testCategories;
		}

		/// <summary>
		/// Gets the test categories.
		/// </summary>
		[NotNull, ItemNotNull]
		public IReadOnlyList<string> TestCategories { get; }
	}

	/// <summary>
	/// Names of test categories, for <see cref="TestCategoryAttribute"/>.
	/// </summary>
	[ComVisible(false)]
	public static class TestCategoryNames
	{
		/// <summary>OPC Alarms&amp;Events.</summary>
		public const string OpcAlarmsAndEvents = "OpcAlarmsAndEvents";

		/// <summary>OPC "Classic".</summary>
		public const string OpcClassic = "OpcClassic";
	}
}
