/*
 * Declares Code Contracts conditions for the UA discovery interfaces and adds one flag test on
 * application types. Each class marked ContractClassFor is paired with one interface, and the
 * checks in its members become conditions of that interface, so every implementation inherits
 * them. Most string and object getters promise a non-null result, and a few setters require a
 * non-null value. Members declared abstract, or with bodies that hold no check, add no condition.
 * Separately, IsServer tests whether an application type carries the Server flag.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
// ReSharper disable InconsistentNaming



namespace BriviNex.EasyOpc.UA.Discovery
{
	/// <summary>
	/// Pairs this abstract class with IUAApplicationElement so that its getters carry
	/// postconditions for every implementation. The null each getter returns after its check is not
	/// the interface's behaviour. Implementations must return non-null values to meet the declared
	/// result condition.
	/// </summary>
	[System.Diagnostics.Contracts.ContractClassFor(typeof(BriviNex.EasyOpc.UA.Discovery.IUAApplicationElement))]
	internal abstract class IUAApplicationElementContract : BriviNex.EasyOpc.UA.Discovery.IUAApplicationElement
	{
		#region Properties

		public string ApplicationName
		{
			get
			{
				// Declares that every implementation returns a non-null string here. The same
				// pattern repeats for each string getter below and for ServerCapabilities.
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
		}

		public BriviNex.EasyOpc.UA.Discovery.UAApplicationTypes ApplicationType
		{
			get
			{
				// ApplicationType is an enum value, so no null check applies and no condition is
				// declared. Any flag combination, including the default, meets the contract.
				return default(BriviNex.EasyOpc.UA.Discovery.UAApplicationTypes);
			}
		}

		public string ApplicationUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
		}

		public string DiscoveryProfileUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
		}

		public string DiscoveryUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
		}

		public string GatewayServerUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
		}

		public string ProductUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
		}

		public string ServerName
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
		}

		public BriviNex.BaseLib.Collections.Specialized.StringCollection ServerCapabilities
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.Collections.Specialized.StringCollection>();

				return null;
			}
		}

		#endregion
	}
}

namespace BriviNex.EasyOpc.UA.Discovery.Extensions
{
	internal class NamespaceDoc
	{
		public NamespaceDoc()
		{
		}
	}

	/// <summary>
	/// Contains extension methods for <see cref="BriviNex.EasyOpc.UA.Discovery.UAApplicationTypes"/>.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class UAApplicationTypesExtension
	{
		/// <summary>
		/// Determines whether the application type includes a server.
		/// </summary>
		/// <param name="applicationType">The application type to check.</param>
		/// <returns>True if the server flag is set, false otherwise.</returns>
		public static bool IsServer(this BriviNex.EasyOpc.UA.Discovery.UAApplicationTypes applicationType)
		{
			// Masks the value with the Server flag. A combination that includes Server keeps that
			// bit, so the result is nonzero and true. A value without the Server bit masks to zero
			// and returns false.
			return (applicationType & BriviNex.EasyOpc.UA.Discovery.UAApplicationTypes.Server) != 0;
		}
	}
}

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
	[System.Diagnostics.Contracts.ContractClassFor(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UAFindServersDiscoveryQuery))]
	internal abstract class _UAFindServersDiscoveryQueryContract : BriviNex.EasyOpc.UA.Discovery.ComTypes._UAFindServersDiscoveryQuery
	{
		#region Methods

		/// <summary>
		/// This is an explicit interface implementation. Inside it, this.GetType() binds to the
		/// public System.Object.GetType and not back to this member, so it returns the runtime type
		/// without recursing. Every explicit GetType below works the same way.
		/// </summary>
		System.Type BriviNex.EasyOpc.UA.Discovery.ComTypes._UAFindServersDiscoveryQuery.GetType()
		{
			return this.GetType();
		}

		public object Clone()
		{
			// Requires Clone on every implementation to return a non-null object. Only
			// System.Object is promised as its type, so callers must cast the result.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Object>();

			return null;
		}

		#endregion

		#region Properties

		public BriviNex.EasyOpc.UA.Discovery.UAApplicationTypes ApplicationTypes
		{
			get
			{
				// Neither accessor holds a check, so under this contract any flag value may be
				// read or assigned.
				return default(BriviNex.EasyOpc.UA.Discovery.UAApplicationTypes);
			}
			set
			{
			}
		}


		/// <summary>
		/// Because this member is abstract, the contract class adds no condition on DisplayString,
		/// and implementations may return any value. This holds for every DisplayString below.
		/// </summary>
		public abstract string DisplayString
		{
			get;
		}
		#endregion
	}

	[System.Diagnostics.Contracts.ContractClassFor(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UAEndpointDiscoveryQuery))]
	internal abstract class _UAEndpointDiscoveryQueryContract : BriviNex.EasyOpc.UA.Discovery.ComTypes._UAEndpointDiscoveryQuery
	{
		#region Methods

		System.Type BriviNex.EasyOpc.UA.Discovery.ComTypes._UAEndpointDiscoveryQuery.GetType()
		{
			return this.GetType();
		}

		public object Clone()
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Object>();

			return null;
		}

		#endregion
        #region Properties

        public abstract string DisplayString
        {
            get;
        }
        /// <summary>
        /// In the find-servers contract, ApplicationTypes has accessors that hold no check; here it
        /// is abstract. In both cases no condition is placed on it.
        /// </summary>
        public abstract BriviNex.EasyOpc.UA.Discovery.UAApplicationTypes ApplicationTypes
        {
            get;
            set;
        }

        #endregion
    }

	[System.Diagnostics.Contracts.ContractClassFor(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UAGlobalDiscoveryQuery))]
	internal abstract class _UAGlobalDiscoveryQueryContract : BriviNex.EasyOpc.UA.Discovery.ComTypes._UAGlobalDiscoveryQuery
	{
		#region Methods

		System.Type BriviNex.EasyOpc.UA.Discovery.ComTypes._UAGlobalDiscoveryQuery.GetType()
		{
			return this.GetType();
		}

		public object Clone()
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Object>();

			return null;
		}

		#endregion
		#region Properties

		public abstract string DisplayString
		{
			get;
		}

		/// <summary>
		/// Both GdsEndpointDescriptor and QueryServersFilter are constrained in both directions:
		/// reads must yield non-null, and writes must supply non-null.
		/// </summary>
		public BriviNex.EasyOpc.UA.Discovery.UAEndpointDescriptor GdsEndpointDescriptor
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Discovery.UAEndpointDescriptor>();

				return null;
			}
			set
			{
				// Declares a precondition that the assigned descriptor is not null. The argument
				// name is passed through nameof.
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, nameof(value));
			}
		}

		public BriviNex.EasyOpc.UA.Discovery.UAQueryServersFilter QueryServersFilter
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Discovery.UAQueryServersFilter>();

				return null;
			}
			set
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, nameof(value));
			}
		}

		#endregion
	}

	[System.Diagnostics.Contracts.ContractClassFor(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UAQueryServersFilter))]
	internal abstract class _UAQueryServersFilterContract : BriviNex.EasyOpc.UA.Discovery.ComTypes._UAQueryServersFilter
	{
		#region Methods

		System.Type BriviNex.EasyOpc.UA.Discovery.ComTypes._UAQueryServersFilter.GetType()
		{
			return this.GetType();
		}

		public object Clone()
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Object>();

			return null;
		}

		#endregion
		#region Properties

		public string ApplicationName
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
			// The setter declares no precondition, but the getter still promises non-null. An
			// implementation that accepts a null assignment must therefore still return a non-null
			// string when read. The same applies to ApplicationUriString, ProductUriString and
			// DiscoveryHost below.
			set
			{
			}
		}

		public string ApplicationUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
			set
			{
			}
		}

		public abstract string DisplayString
		{
			get;
		}

		public string ProductUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
			set
			{
			}
		}

		#endregion
	}

	[System.Diagnostics.Contracts.ContractClassFor(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UANetworkDiscoveryQuery))]
	internal abstract class _UANetworkDiscoveryQueryContract : BriviNex.EasyOpc.UA.Discovery.ComTypes._UANetworkDiscoveryQuery
	{
		#region Methods

		System.Type BriviNex.EasyOpc.UA.Discovery.ComTypes._UANetworkDiscoveryQuery.GetType()
		{
			return this.GetType();
		}

		public object Clone()
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Object>();

			return null;
		}

		#endregion
		#region Properties

		public string DiscoveryHost
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
			// DiscoveryHost follows the same rule as the filter strings: it may be set without a
			// check but must always read back as non-null.
			set
			{
			}
		}

		public abstract string DisplayString
		{
			get;
		}
		#endregion
	}

	[System.Diagnostics.Contracts.ContractClassFor(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UALocalDiscoveryQuery))]
	internal abstract class _UALocalDiscoveryQueryContract : BriviNex.EasyOpc.UA.Discovery.ComTypes._UALocalDiscoveryQuery
	{
		#region Methods

		System.Type BriviNex.EasyOpc.UA.Discovery.ComTypes._UALocalDiscoveryQuery.GetType()
		{
			return this.GetType();
		}

		public object Clone()
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Object>();

			return null;
		}
		#endregion
		#region Properties

		public string DiscoveryHost
		{
			get
			{
				// Uses the string keyword rather than System.String. It names the same type, so
				// this is the same postcondition as elsewhere.
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// In this local query contract, ApplicationTypes is abstract, so it carries no condition.
		/// DiscoveryHost is the only property constrained.
		/// </summary>
		public abstract BriviNex.EasyOpc.UA.Discovery.UAApplicationTypes ApplicationTypes
		{
			get;
			set;
		}

		public abstract string DisplayString
		{
			get;
		}
        #endregion
	}

	/// <summary>
	/// The base query contract constrains Clone only. DisplayString stays abstract, so every query
	/// type shares just the non-null clone rule.
	/// </summary>
	[System.Diagnostics.Contracts.ContractClassFor(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UADiscoveryQuery))]
	internal abstract class _UADiscoveryQueryContract : BriviNex.EasyOpc.UA.Discovery.ComTypes._UADiscoveryQuery
	{
		#region Methods

		System.Type BriviNex.EasyOpc.UA.Discovery.ComTypes._UADiscoveryQuery.GetType()
		{
			return this.GetType();
		}

		public object Clone()
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Object>();

			return null;
		}
		#endregion
		#region Properties

		public abstract string DisplayString
		{
			get;
		}
        #endregion
	}

	internal class NamespaceDoc
	{
		public NamespaceDoc()
		{
		}
	}

	/// <summary>
	/// Extends the element contract with setters and ToUAEndpointDescriptor. Most setters hold no
	/// check, while every string getter still promises non-null.
	/// </summary>
	[System.Diagnostics.Contracts.ContractClassFor(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElement))]
	internal abstract class _UAApplicationElementContract : BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElement
	{
		#region Methods

		System.Type BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElement.GetType()
		{
			return this.GetType();
		}

		public object Clone()
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Object>();

			return null;
		}

		public UAEndpointDescriptor ToUAEndpointDescriptor()
		{
			// Requires every implementation to produce a non-null endpoint descriptor from the
			// element.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Discovery.UAEndpointDescriptor>();

			return null;
		}
		#endregion
		#region Properties

		public abstract string DisplayString
		{
			get;
		}

		public string ApplicationName
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// This property is read-only in the contract, yet implementations must still return a
		/// non-null string.
		/// </summary>
		public string ApplicationOrServerName
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
		}

		public BriviNex.EasyOpc.UA.Discovery.UAApplicationTypes ApplicationType
		{
			get
			{
				// As an enum value, ApplicationType has no null rule. Both the getter and the
				// setter place no condition on it.
				return default(BriviNex.EasyOpc.UA.Discovery.UAApplicationTypes);
			}
			set
			{
			}
		}

		public string ApplicationUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
			set
			{
			}
		}

		public string DiscoveryProfileUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
			set
			{
			}
		}

		public string DiscoveryUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
			set
			{
			}
		}

		public string GatewayServerUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// IsValidServer is a bool, so no condition applies. Returning default(bool) here only
		/// completes the getter.
		/// </summary>
		public bool IsValidServer
		{
			get
			{
				return default(bool);
			}
		}

		public string ProductUriString
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
			set
			{
			}
		}

		public string ServerName
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.String>();

				return null;
			}
			set
			{
			}
		}

		public BriviNex.BaseLib.Collections.Specialized.StringCollection ServerCapabilities
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.Collections.Specialized.StringCollection>();

				return null;
			}
			set
			{
				// Only ServerCapabilities rejects null on assignment in this contract. Every other
				// setter of the element accepts any value under the contract.
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, nameof(value));
			}
		}
		#endregion
	}

	/// <summary>
	/// The collection contract constrains Add only. Clear, Contains, Remove, the key indexer and
	/// Count are abstract, so they carry no condition here. As a result, a null key and an empty
	/// count are both left unconstrained.
	/// </summary>
	[System.Diagnostics.Contracts.ContractClassFor(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElementCollection))]
	internal abstract class _UAApplicationElementCollectionContract : BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElementCollection
	{
		#region Methods

		public void Add(object item)
		{
			// Item is typed object, so only non-null is required here. No rule on its runtime type
			// is declared.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, nameof(item));
		}

		public abstract void Clear();

		public abstract bool Contains(string key);

		public abstract System.Collections.IEnumerator GetEnumerator();

		public abstract bool Remove(string key);
		#endregion
		#region Properties

		public abstract int Count
		{
			get;
		}

		/// <summary>
		/// The key indexer carries no non-null postcondition here, so the contract does not
		/// guarantee that a lookup returns an element.
		/// </summary>
		public abstract BriviNex.EasyOpc.UA.Discovery.UAApplicationElement this[string key]
		{
			get;
		}
		#endregion
	}
}
