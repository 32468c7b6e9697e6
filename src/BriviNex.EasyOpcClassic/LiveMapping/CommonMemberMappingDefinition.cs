using System.Reflection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.EasyOpc.LiveMapping
{
	/// <summary>
	/// This class stores the member mapping definition.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class CommonMemberMappingDefinition : AbstractMemberMappingDefinition
	{
		#region Construction

		/// <summary>
		/// This constructor takes mapping member name.
		/// </summary>
		/// <param name="name">Member name.</param>
		protected CommonMemberMappingDefinition([JetBrains.Annotations.NotNull] string name)
			: base(Always.PassThroughNonNull(name, nameof(name)))
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Custom <see cref="ServerAttribute"/> member mapping.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		public ServerAttribute? ServerAttribute { get; set; }

		#endregion

		#region Overrides

		/// <summary>
		/// Loads the member mapping from <see cref="MemberInfo"/> according to the mapping provider.
		/// </summary>
		/// <param name="memberInfo"><see cref="System.Reflection.MemberInfo"/> instance.</param>
		/// <param name="mappingProvider"><see cref="AbstractMappingProvider"/> instance that will contain the member mapping.</param>
		public override void LoadFromMemberInfo(MemberInfo memberInfo, AbstractMappingProvider mappingProvider)
		{
			Always.RequiresNotNull(memberInfo, nameof(memberInfo));
			Always.RequiresNotNull(mappingProvider, nameof(mappingProvider));

			// The base loads its own settings first, and then the server attribute is read,
			// including one inherited from a base member.
			base.LoadFromMemberInfo(memberInfo, mappingProvider);
			// This is null when the member has no ServerAttribute, and in that case
			// ApplyMemberMappingDefinition leaves the descriptor unchanged.
			this.ServerAttribute = memberInfo.GetCustomAttribute<ServerAttribute>(true);
		}

		#endregion

		#region Member info inspection

		/// <summary>
		/// Member info inspection.
		/// </summary>
		/// <param name="memberInfo">Member info to inspect.</param>
		/// <returns>Inspection result; <b>true</b> if should be loaded; <b>false</b> if should be skipped.</returns>
		public override bool ShouldLoadFromMemberInfo(MemberInfo memberInfo)
		{
			Always.RequiresNotNull(memberInfo, nameof(memberInfo));

			// A ServerAttribute alone is enough to make a member mappable, even when the base
			// inspection would skip it.
			return memberInfo.HasCustomAttribute(typeof(ServerAttribute)) || base.ShouldLoadFromMemberInfo(memberInfo);
		}

		#endregion
	}
}
