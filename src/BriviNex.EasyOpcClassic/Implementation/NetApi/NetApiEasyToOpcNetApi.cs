using System;
using System.Linq;
using System.Net;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
	/// <summary>
	/// Base implementation for implementing a wrapper around OPC .NET API Connection/Group/Item interfaces for Easy OPC Client.
	/// </summary>
	internal class NetApiEasyToOpcNetApi<TNetApiOpcServer> : IDisposable
		where TNetApiOpcServer: INetApiOpcServerForLink<TNetApiOpcServer>
	{
		/// <summary>
		/// The global Server cache.
		/// </summary>
		[NotNull]
		protected readonly NetApiOpcServerCache<TNetApiOpcServer> OpcServerCache =
			NetApiOpcServerCache<TNetApiOpcServer>.GlobalNetApiOpcServerCache;

		// Used for schemes for converting generic URL to OPC COM URL.

		[NotNull]
		[ItemNotNull]
		protected static string[] Schemes = Array.Empty<string>();

		/// <summary>
		/// Replacement schemes, matched by index with Schemes, so both arrays must have the same
		/// length.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		protected static string[] PatchSchemes = Array.Empty<string>();

		/// <summary>
		/// Set before and after DisposeInternal so other threads can tell disposal is in progress
		/// or done.
		/// </summary>
		protected volatile bool Disposing;
		protected volatile bool Disposed;
		/// <summary>
		/// 0 until disposal starts, then 1; set atomically so disposal runs at most once.
		/// </summary>
		private int _disposeEntered;

		#region Public Methods

		[NotNull]
		[ItemNotNull]
		public static ServerElementCollection BrowseComServers(
			[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
			string location, [NotNull] Opc.Specification[] specifications,
			[NotNull] EasyClientConnectDataParameters easyClientConnectDataParameters,
			[CanBeNull] out Exception exception)
		{
			// Server lists from every specification are merged here; a failure keeps the servers
			// gathered so far and returns the error through exception.
			ServerElementCollection serverElements = new ServerElementCollection();
			exception = null;
			try
			{
				foreach (Opc.Specification specification in specifications)
				{
					Opc.ConnectData connectData = new Opc.ConnectData((NetworkCredential) null)
					{
						ServerEnumeratorComInstantiationParameters =
							easyClientConnectDataParameters.MachineEffectiveComInstantiationParameters,
						ServerComInstantiationParameters =
							easyClientConnectDataParameters.ClientEffectiveComInstantiationParameters,
						ComSecurityParameters = ComManagement.Instance.Configuration.SecurityParameters
					};
					ServerElementCollection nativeServerElements =
						NetApiOpcComServerEnumerator.GetAvailableServers(specification,
							string.IsNullOrEmpty(location) ? null : location, connectData);
					if (nativeServerElements.Any())
					{
						foreach (ServerElement nativeServerElement in nativeServerElements)
						{
							bool addServerElement = false;
							foreach (ServerElement serverElement in serverElements)
							{
								// The copy takes the categories of the existing element, so Equals
								// compares every other property; a match only gains the new
								// specification's category.
								ServerElement copyServerElement = new ServerElement(nativeServerElement);
								copyServerElement.ServerCategories = serverElement.ServerCategories;
								// Found element with same properties except categories
								if (serverElement.Equals(copyServerElement))
								{
									NetApiOpcComServerEnumerator.AddServerCategories(serverElement.ServerCategories, specification);
									addServerElement = true;
									break;
								}
							}
							if (!addServerElement)
								serverElements.Add(nativeServerElement);
						}
					}
				}
			}
			catch (Exception e)
			{
				exception = e;
			}
			return serverElements;
		}

		public static int ToInt(long value)
		{
			// Keeps the low 32 bits without an overflow check; 0xFFFFFFFF becomes -1.
			return unchecked((int) value);
		}

		[NotNull]
		public static int[] ToIntArray([NotNull] long[] values)
		{
			int[] intArray = new int[values.Length];
			for (int i = 0; i < values.Length; i++)
				intArray[i] = ToInt(values[i]);
			return intArray;
		}

		public static long ToLong(int value)
		{
			// Reads the int as unsigned, so -1 becomes 4294967295 rather than -1.
			return unchecked((uint) value);
		}

		public static short ToShort(int value)
		{
			return unchecked((short) value);
		}

		public static DateTime ToUniversalTimeAndFixLimit1601(DateTime dateTime)
		{
			// MinValue maps to 1601-01-01 UTC, the start of the Windows file time range.
			if (dateTime == DateTime.MinValue)
				return new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return dateTime.ToUniversalTime(DateTimeKind.Utc, true);
		}

		[NotNull]
		public static Opc.URL ToUrl([NotNull] ServerDescriptor serverDescriptor)
		{
			// "Unescape" IPv6-based name if needed
			string urlString = Uri.UnescapeDataString(serverDescriptor.UrlString);
			// A bare prefix gets "//" so it parses as a URL with an empty host.
			if (urlString.Equals(serverDescriptor.Prefix, StringComparison.OrdinalIgnoreCase))
				urlString += "//";
			if (urlString.StartsWith(serverDescriptor.Prefix, StringComparison.OrdinalIgnoreCase))
				urlString = serverDescriptor.Prefix + urlString.Mid(serverDescriptor.Prefix.Length);

			int urlStringLength = urlString.Length;
			for (int i = 0; i < Schemes.Length; i++)
			{
				string schemeIn = Schemes[i];
				string schemeOut = PatchSchemes[i];
				if (urlString.StartsWith(schemeIn, StringComparison.OrdinalIgnoreCase))
				{
					int schemeInLength = schemeIn.Length;
					if (urlStringLength == schemeInLength)
					{
						// Only the scheme, no additional string after it.
						urlString = schemeOut;
						break;
					}
					if (urlString[schemeInLength] == ':')
					{
						if (urlStringLength > (schemeInLength + 1) && urlString[schemeInLength + 1] != '/')
						{
							urlString = schemeOut + ":///" + urlString.Substring(schemeInLength + 1);
							break;
						}
						urlString = schemeOut + urlString.Substring(schemeInLength);
						break;
					}
				}
			}
			return new Opc.URL(urlString);
		}

		[UsedImplicitly]
		private static void ClassInvariant()
		{
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Releases the managed and unmanaged resources associated with this object.
		/// </summary>
		/// <remarks>
		/// This method can be called multiple times in order to free managed and unmanaged resources
		/// in situations where the use of the object has ended. Calling this method from inside the
		/// destructor is also safe.
		/// </remarks>
		public void Dispose()
		{
			// Dispose of the managed and unmanaged resources
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Only the first thread to get through adding a 1 is allowed to continue.
			if (Interlocked.Exchange(ref _disposeEntered, 1) != 0)
				return;
			Disposing = true;
			DisposeInternal(disposing);
			Disposed = true;
		}

		#endregion

		#region Protected Methods

		protected virtual void DisposeInternal(bool disposing)
		{
		}

		#endregion

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

	} // class NetApiEasyToOpcNetApi

} // namespace BriviNex.EasyOpc.Implementation.NetApi
