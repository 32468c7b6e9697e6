using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Definition of a DA member mapping.
	/// </summary>
	[ComVisible(false)]
	public sealed class DAMemberMappingDefinition : CommonMemberMappingDefinition
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public DAMemberMappingDefinition([NotNull] string name)
			: base(name)
		{
			// The base constructor is called before this check, so base receives the name before
			// null is rejected here.
			ContractUtils.RequiresNotNull(name, nameof(name));
		}

		/// <summary>
		/// Folder attribute, or null if it does not exist or is not being declared.
		/// </summary>
		[CanBeNull]
		public DAFolderAttribute FolderAttribute { get; set; }

		/// <summary>
		/// Member attribute, or null if it does not exist or is not being declared.
		/// </summary>
		[CanBeNull]
		public DAMemberAttribute MemberAttribute { get; set; }

		/// <summary>
		/// Node attribute, or null if it does not exist or is not being declared.
		/// </summary>
		[CanBeNull]
		public DANodeAttribute NodeAttribute { get; set; }

		/// <summary>
		/// Item attribute, or null if it does not exist or is not being declared.
		/// </summary>
		[CanBeNull]
		public DAItemAttribute ItemAttribute { get; set; }

		/// <summary>
		/// Subscription attribute, or null if it does not exist or is not being declared.
		/// </summary>
		[CanBeNull]
		public DASubscriptionAttribute SubscriptionAttribute { get; set; }

		/// <summary>
		/// Property attribute, or null if it does not exist or is not being declared.
		/// </summary>
		[CanBeNull]
		public DAPropertyAttribute PropertyAttribute { get; set; }

		/// <summary>
		/// Read attribute, or null if it does not exist or is not being declared.
		/// </summary>
		[CanBeNull]
		public DAReadAttribute ReadAttribute { get; set; }

		/// <summary>
		/// Base members load first; each attribute is then looked up with inheritance, leaving null
		/// where it is absent.
		/// </summary>
		public override void LoadFromMemberInfo(MemberInfo memberInfo, AbstractMappingProvider mappingProvider)
		{
			base.LoadFromMemberInfo(memberInfo, mappingProvider);
			// At most one of each attribute is read per member; GetCustomAttribute throws if
			// several are found.
			this.FolderAttribute = memberInfo.GetCustomAttribute<DAFolderAttribute>(true);
			this.MemberAttribute = memberInfo.GetCustomAttribute<DAMemberAttribute>(true);
			this.NodeAttribute = memberInfo.GetCustomAttribute<DANodeAttribute>(true);
			this.ItemAttribute = memberInfo.GetCustomAttribute<DAItemAttribute>(true);
			this.SubscriptionAttribute = memberInfo.GetCustomAttribute<DASubscriptionAttribute>(true);
			this.PropertyAttribute = memberInfo.GetCustomAttribute<DAPropertyAttribute>(true);
			this.ReadAttribute = memberInfo.GetCustomAttribute<DAReadAttribute>(true);
		}

		/// <summary>
		/// Any single DA attribute is enough to load a member, even without a member attribute;
		/// otherwise the base rule decides.
		/// </summary>
		public override bool ShouldLoadFromMemberInfo(MemberInfo memberInfo)
		{
			return memberInfo.HasCustomAttribute(typeof (DAFolderAttribute), true)
			       || memberInfo.HasCustomAttribute(typeof (DAMemberAttribute), true)
			       || memberInfo.HasCustomAttribute(typeof (DANodeAttribute), true)
			       || memberInfo.HasCustomAttribute(typeof (DAItemAttribute), true)
			       || memberInfo.HasCustomAttribute(typeof (DASubscriptionAttribute), true)
			       || memberInfo.HasCustomAttribute(typeof (DAPropertyAttribute), true)
			       || memberInfo.HasCustomAttribute(typeof (DAReadAttribute), true)
			       || base.ShouldLoadFromMemberInfo(memberInfo);
		}
	}
}
