/*
 * Adapts an ITypeDiscoveryService to IGetTypesService, turning exceptions from its GetTypes call
 * into a returned Exception. GetFrom hands out one adapter per discovery service instance. It
 * keeps them in a static dictionary compared by reference and guarded by a lock on that
 * dictionary, so repeated calls with the same object return the same adapter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Design
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class TypeDiscoveryServiceGetTypesService : IGetTypesService
    {
        public TypeDiscoveryServiceGetTypesService([NotNull] ITypeDiscoveryService typeDiscoveryService)
        {
            Always.RequiresNotNull(typeDiscoveryService, nameof(typeDiscoveryService));
            _typeDiscoveryService = typeDiscoveryService;
        }

        [NotNull]
        public static IGetTypesService GetFrom([NotNull] ITypeDiscoveryService typeDiscoveryService)
        {
            Always.RequiresNotNull(typeDiscoveryService, nameof(typeDiscoveryService));

            lock (GetTypesServiceDictionary)
            {
                IGetTypesService getTypesService;
                // Lookup and insertion share one lock, so concurrent first calls for the same
                // service still create a single adapter.
                if (!GetTypesServiceDictionary.TryGetValue(typeDiscoveryService, out getTypesService))
                {
                    getTypesService = new TypeDiscoveryServiceGetTypesService(typeDiscoveryService);
                    GetTypesServiceDictionary.AddNew(typeDiscoveryService, getTypesService);
                }
                return getTypesService;
            }
        }

        #region IGetTypesService Members

        public Exception TryGetTypes(Type baseType, out ICollection types)
        {
            Always.RequiresNotNull(baseType, nameof(baseType));

            types = null;
            try
            {
                // Passing false means types from the global assembly cache are not excluded from
                // the result.
                types = _typeDiscoveryService.GetTypes(baseType, false);
            }
            catch (Exception ex)
            {
                // Every exception type is caught here, and types stays null whenever the call
                // fails.
                return ex;
            }
            return null;
        }

        #endregion IGetTypesService Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private readonly ITypeDiscoveryService _typeDiscoveryService;

        /// <summary>
        /// Keyed by reference identity, so two distinct services that are equal by Equals still get
        /// separate adapters. Entries are never removed, so every service passed to GetFrom stays
        /// referenced for the life of the AppDomain.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), ElementsNotNull, NotNull]
        private static readonly Dictionary<ITypeDiscoveryService, IGetTypesService> GetTypesServiceDictionary = new Dictionary<ITypeDiscoveryService, IGetTypesService>(ReferenceEqualityComparer<ITypeDiscoveryService>.Default);
    }
}
