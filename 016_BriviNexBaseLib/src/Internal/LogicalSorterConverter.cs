/*
 * Makes an object expandable in a designer, with its properties ordered by display name in logical
 * order. The base converter supplies the properties, which are copied into a
 * CustomOrderPropertyDescriptorCollection paired with a PropertyDescriptorNameLogicalComparer.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal
{
	[HostProtection(SecurityAction.LinkDemand, SharedState = true)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	internal class LogicalSorterConverter : ExpandableObjectConverter
	{
		[ElementsNotNull]
		public override PropertyDescriptorCollection GetProperties([CanBeNull] ITypeDescriptorContext context, object value, [ElementsNotNull] Attribute[] attributes)
		{
			PropertyDescriptorCollection propsBase = base.GetProperties(context, value, attributes);
			return new CustomOrderPropertyDescriptorCollection(propsBase.Cast<PropertyDescriptor>().ToArray(), new PropertyDescriptorNameLogicalComparer());
		}

		/// <summary>
		/// Reports support for every context, including a null one.
		/// </summary>
		public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
		{
			return true;
		}

	}
}
