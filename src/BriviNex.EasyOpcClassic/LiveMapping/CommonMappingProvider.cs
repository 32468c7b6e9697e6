using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.LiveMapping
{
	/// <summary>
	/// A live-mapping mapping provider that maps data to a live data server.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class CommonMappingProvider : AbstractMappingProvider
	{
		#region Construction

		/// <summary>
		/// Default constructor.
		/// </summary>
		protected CommonMappingProvider()
		{
		}

		#endregion

		#region Overridable methods

		/// <summary>
		/// Gets the specified meta-value that customizes operation of this mapping provider.
		/// </summary>
		/// <param name="metaName">Meta-value name.</param>
		/// <param name="targetObject">Mapped object.</param>
		/// <param name="mappingContext">Context for mapping.</param>
		/// <param name="mapper">The mapper that maps values to an target.</param>
		/// <returns>Meta-value value, or <b>null</b> where appropriate.</returns>
		protected override object? GetMetaValue(string metaName, object targetObject,
			AbstractMappingContext? mappingContext, AbstractMapper mapper)
		{
			Always.RequiresNotNull(metaName, nameof(metaName));
			Always.RequiresNotNull(targetObject, nameof(targetObject));
			// Although the parameter is declared nullable, a context is required here, because the
			// switch below reads it.
			Always.RequiresNotNull(mappingContext, nameof(mappingContext));
			Always.RequiresNotNull(mapper, nameof(mapper));

			// The cast assumes this provider is always used with a CommonMappingContext. Any other
			// context type throws InvalidCastException.
			var context = (CommonMappingContext) mappingContext;
			switch (metaName)
			{
				// This string must match the MetaMember name on CommonMappedNode.ServerDescriptor,
				// so that the property is filled from the context.
				case "ServerDescriptor":
					return context.ServerDescriptor;

				default:
					// Meta names not handled here are passed on to the base provider.
					return base.GetMetaValue(metaName, targetObject, mappingContext, mapper);

			}
		}

		#endregion
	}
}
