/*
 * Holds license data field definitions keyed by each definition's Name, and exposes the key set
 * through the base collection's lookup dictionary.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;

namespace BriviNex.BaseLib.Licensing;

[Annotations.Designable(false)]
internal sealed class LicenseDataFieldDefinitionCollection : KeyedCollection2<string, LicenseDataFieldDefinition>
{
	#region Unavailable
	[CanBeNull, ItemNotNull]
	[XmlIgnore]
	public ICollection<string> Keys
	{
		get
		{
			var dictionary = Dictionary;
			// If the base collection has no dictionary, Keys returns null rather than throwing.
			var keys = dictionary?.Keys;
			return keys;
		}
	}
	#endregion

	[NotNull]
	protected override string GetKeyForItem([NotNull] LicenseDataFieldDefinition licenseDataFieldDefinition)
	{
		return licenseDataFieldDefinition.Name;
	}
}
