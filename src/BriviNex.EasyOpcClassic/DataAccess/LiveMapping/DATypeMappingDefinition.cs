using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Class definition for DA mapping.
	/// </summary>
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class DATypeMappingDefinition : AbstractTypeMappingDefinition
	{
		/// <summary>
		/// Item ID template attribute, or null if it does not exist or is not being declared.
		/// </summary>
		[CanBeNull]
		public DAItemIdTemplateAttribute ItemIdTemplateAttribute { get; set; }

		/// <summary>
		/// Read attribute, or null if it does not exist or is not being declared.
		/// </summary>
		[CanBeNull]
		public DAReadAttribute ReadAttribute { get; set; }

		/// <summary>
		/// Subscription attribute, or null if it does not exist or is not being declared.
		/// </summary>
		[CanBeNull]
		public DASubscriptionAttribute SubscriptionAttribute { get; set; }

		/// <summary>
		/// Only these three attributes are read at type level; the other DA attributes are read per
		/// member.
		/// </summary>
		public override void LoadFromType(Type type, AbstractMappingProvider mappingProvider)
		{
			base.LoadFromType(type, mappingProvider);
			this.ItemIdTemplateAttribute = type.GetCustomAttribute<DAItemIdTemplateAttribute>(true);
			this.ReadAttribute = type.GetCustomAttribute<DAReadAttribute>(true);
			this.SubscriptionAttribute = type.GetCustomAttribute<DASubscriptionAttribute>(true);
		}

		/// <summary>
		/// A type qualifies when the base rule accepts it or it carries a type attribute, including
		/// inherited ones.
		/// </summary>
		public override bool ShouldLoadFromType(Type type)
		{
			return base.ShouldLoadFromType(type) || type.HasCustomAttribute(typeof (DATypeAttribute), true);
		}

		/// <summary>
		/// Makes every member of a DA type load through the DA member definition, so the DA
		/// attributes are read.
		/// </summary>
		protected override AbstractMemberMappingDefinition NewMemberMappingDefinition(string name)
		{
			return new DAMemberMappingDefinition(name);
		}
	}
}
