/*
 * Base for sources that map to an OPC DA item: the item descriptor is handed to DAMappingSource as
 * its node descriptor, and Mappings re-exposes the inherited mapping sequence typed as
 * DAItemMapping.
 */
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Represents the source for an OPC DA item mapping.
	/// </summary>
	/// <seealso cref="DataAccess.LiveMapping.DAFolderSource"/>
	[ComVisible(false)]
	public abstract class DAItemSource : DAMappingSource
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		protected DAItemSource(
			[NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor
			) : base(serverDescriptor, itemDescriptor)
		{
			ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
			ContractUtils.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
		}

		/// <summary>
		/// Mappings.
		/// </summary>
		[NotNull]
		protected IEnumerable<DAItemMapping> Mappings
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<IEnumerable<DAItemMapping>>();
				// Cast is lazy, so an element that is not a DAItemMapping throws
				// InvalidCastException only when the sequence is enumerated.
				return base.Mappings.Cast<DAItemMapping>();
			}
		}
	}
}
