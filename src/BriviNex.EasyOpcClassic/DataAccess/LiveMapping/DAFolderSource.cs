/*
 * Base for sources that map to an OPC DA folder: the constructor hands both descriptors to
 * DAMappingSource, which stores the node descriptor, and Mappings re-exposes the inherited mapping
 * sequence typed as DAFolderMapping.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Represents the source for an OPC DA folder mapping.
	/// </summary>
	/// <seealso cref="DataAccess.LiveMapping.DAItemSource"/>
	[ComVisible(false)]
	public abstract class DAFolderSource : DAMappingSource
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		protected DAFolderSource(
			[NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor
			) : base(serverDescriptor, nodeDescriptor)
		{
			ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
			ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
		}

		/// <summary>
		/// Mappings.
		/// </summary>
		[NotNull]
		protected IEnumerable<DAFolderMapping> Mappings
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<IEnumerable<DAFolderMapping>>();
				// Cast is lazy, so an element that is not a DAFolderMapping throws
				// InvalidCastException only when the sequence is enumerated.
				return base.Mappings.Cast<DAFolderMapping>();
			}
		}
	}
}
