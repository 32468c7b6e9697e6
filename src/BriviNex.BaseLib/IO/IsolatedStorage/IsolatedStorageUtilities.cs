/*
 * Checks whether an IsolatedStorageScope flag combination is one of nine accepted combinations. It
 * returns true only for an exact match, so single flags, None and sets with extra bits all return
 * false.
 */
using System.IO.IsolatedStorage;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.IsolatedStorage;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IO.IsolatedStorage {
	internal static class IsolatedStorageUtilities {
		[MustUseReturnValue, Pure]
		public static bool IsValidIsolatedStorageScope(IsolatedStorageScope isolatedStorageScope)
		{
			switch (isolatedStorageScope)
			{
				// Matching is on the whole value, so User|Assembly with an extra Machine bit falls
				// to default. Every accepted set contains Assembly or Application.
				case IsolatedStorageScope.User | IsolatedStorageScope.Assembly:
				case IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly:
				case IsolatedStorageScope.User | IsolatedStorageScope.Assembly | IsolatedStorageScope.Roaming:
				case IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly | IsolatedStorageScope.Roaming:
				case IsolatedStorageScope.Assembly | IsolatedStorageScope.Machine:
				case IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly | IsolatedStorageScope.Machine:
				case IsolatedStorageScope.User | IsolatedStorageScope.Application:
				case IsolatedStorageScope.User | IsolatedStorageScope.Roaming | IsolatedStorageScope.Application:
				case IsolatedStorageScope.Machine | IsolatedStorageScope.Application:
					return true;
				// A zero (None) value also lands here.
				default:
					// unknown combination
					return false;
			}
		}
	}
}
