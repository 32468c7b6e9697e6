#if CONTRACTS_FULL // Contract Class
namespace BriviNex.BaseLib.Forms.Common
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Security.Permissions;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

	/// <summary>
	/// This converter identifies the properties of a Type to enable the Properties window to display types of the object whose value we are given through an instance.
	/// </summary>
	[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[HostProtection(SecurityAction.LinkDemand, SharedState = true)]
	internal class ExpandableInstanceObjectConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Deep returns the properties of the underlying runtime type of the <see cref="ObjectPropertyDescriptor"/>'s
		/// value, so sub properties are properly presented in PropertyGrid.
		/// </summary>
		[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
			return null;
		}

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
		{
			return true;
		}
	} // class ExpandableInstanceObjectConverter
}
#endif
