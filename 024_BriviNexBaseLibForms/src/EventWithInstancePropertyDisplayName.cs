using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
///<summary>
/// Provides a property display name that is built from an event with instance.
///</summary>
internal class EventWithInstancePropertyDisplayName : IPropertyDisplayName
{
	[CanBeNull]
	private string _cacheDisplayName;

	[NotNull]
	private readonly string _displayNameFormat;

	[NotNull]
	private readonly EventWithInstance _eventWithInstance;

	#region IPropertyDisplayName Members

	///<summary>
	/// Property name dispaly name.
	///</summary>
	[SuppressMessage("Microsoft.Contracts", "CC1051:DoNotCallProgrammaticContractMethodsFromDocumentedPrecondition", Justification = "SoftSDK")]
	[NotNull]
	public string DisplayName
	{
		get
		{
			// The format is applied with CurrentCulture and a single argument, index 0, the
			// instance text of the event.
			var result = (_cacheDisplayName != null) ? _cacheDisplayName :
				string.Format(System.Globalization.CultureInfo.CurrentCulture, _displayNameFormat, _eventWithInstance.ToString(true));
			return result;
		}
	}

	///<summary>
	/// Rebuilds the cached display name.
	///</summary>
	public void ReCacheDisplayName()
	{
		// The cache must be cleared first, otherwise DisplayName would return the old cached text
		// instead of rebuilding it.
		_cacheDisplayName = null;
		_cacheDisplayName = DisplayName;
	}

	#endregion

	[ContractInvariantMethod]
	private void ObjectInvariant()
	{
		Contract.Invariant(_displayNameFormat != null);
		Contract.Invariant(_eventWithInstance != null);
	}
}
}
