using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
	/// <summary>
	/// Provides facets for <see cref="FileSystemInfo"/> objects.
	/// </summary>
	internal class FileSystemInfoFacetProvider : IFacetProvider<IContent>
	{
		#region Construction

		/// <summary>
		/// Convenience constructor for file system inputs.
		/// </summary>
		public FileSystemInfoFacetProvider([CanBeNull] Func<string, string> textToRtfTransformer)
		{
			// Kept as given, even when null, and passed on to each content object created.
			_textToRtfTransformer = textToRtfTransformer;
		}

		#endregion

		#region Private Fields

		[CanBeNull]
		private readonly Func<string, string> _textToRtfTransformer;

		#endregion

		#region Private Methods

		/// <summary>
		/// Collects a collection of facets for an object.
		/// </summary>
		/// <param name="obj">An object for which the facets are requested.</param>
		/// <returns>
		/// Collection of facet GUIDs of facets implemented by the object.
		/// </returns>
		public ISet<Guid> GetFacetGuids(object obj)
		{
			// The Info facet is reported for every object, even though GetObjectFacet only fills
			// it in for FileSystemInfo values.
			return new HashSet<Guid>(new[]
			{
				FacetGuids.Info,
			});
		}

		/// <summary>
		/// Collects a collection of facets for an object.
		/// </summary>
		/// <param name="obj">An object for which the facet is requested.</param>
		/// <param name="facetGuid">Unique identifier of the facet.</param>
		/// <param name="context">Optional context or null if not needed.</param>
		/// <returns>
		/// The facet object. Can return null if the facet is not implemented.
		/// </returns>
		[CanBeNull]
		public IContent GetObjectFacet(object obj, Guid facetGuid, object context)
		{
			// Objects other than FileSystemInfo, and null, get no facet rather than an exception.
			var fileSystemInfo = obj as FileSystemInfo;
			if (fileSystemInfo == null)
				return null;

			if (facetGuid != FacetGuids.Info)
				return null;

			// A new content object is created on every call; nothing is cached.
			return new FileSystemInfoContent(fileSystemInfo, _textToRtfTransformer);
		}

		#endregion
	}
}
