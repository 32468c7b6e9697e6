/*
 * Pairs a namespace URI string, fixed at construction, with a replaceable default permission
 * assignment; ToString returns the URI.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Security.Subject;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Server;

internal class UANamespaceMetadata
{
	public UANamespaceMetadata([NotNull] string namespaceUriString)
	{
		// Stored as given, with no null check of its own.
		NamespaceUriString = namespaceUriString;
	}

	[NotNull]
	public UAPermissionAssignment DefaultPermissionAssignment
	{
		get => _defaultPermissionAssignment;
		set => _defaultPermissionAssignment = Check.PassThroughAllNonNull(value, "value");
	}
	/// <summary>
	/// Starts as a new empty assignment, so the getter has an object to return before any set.
	/// </summary>
	[NotNull] private UAPermissionAssignment _defaultPermissionAssignment = new();

	[NotNull]
	public string NamespaceUriString { get; }

	[MustUseReturnValue]
	public override string ToString()
	{
		return (NamespaceUriString);
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// Nothing here
	}
}
