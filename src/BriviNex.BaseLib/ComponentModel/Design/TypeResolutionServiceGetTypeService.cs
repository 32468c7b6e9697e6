/*
 * Adapts an ITypeResolutionService to IGetTypeService, wrapping its GetType call in a ValueResult
 * so callers get success or failure instead of an exception. GetFrom caches one adapter per
 * resolution service instance in a static, lock-guarded dictionary compared by reference, so
 * repeated calls with the same service object return the same adapter.
 */
using System;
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
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.ComponentModel.Design
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class TypeResolutionServiceGetTypeService : IGetTypeService
    {
        public TypeResolutionServiceGetTypeService([NotNull] ITypeResolutionService typeResolutionService)
        {
            Always.RequiresNotNull(typeResolutionService, nameof(typeResolutionService));
            _typeResolutionService = typeResolutionService;
        }

        [NotNull]
        public static IGetTypeService GetFrom([NotNull] ITypeResolutionService typeResolutionService)
        {
            Always.RequiresNotNull(typeResolutionService, nameof(typeResolutionService));

            lock(GetTypeServiceDictionary)
            {
                IGetTypeService getTypeService;
                // Lookup and insertion share one lock, so concurrent first calls for the same
                // service still produce a single adapter.
                if (!GetTypeServiceDictionary.TryGetValue(typeResolutionService, out getTypeService))
                {
                    getTypeService = new TypeResolutionServiceGetTypeService(typeResolutionService);
                    GetTypeServiceDictionary.AddNew(typeResolutionService, getTypeService);
                }
                return getTypeService;
            }
        }

        #region IGetTypeService Members

        public ValueResult<Type> GetType(string typeName, bool mustFind, bool ignoreCase, bool abbreviations)
        {
            Always.RequiresNotNull(typeName, nameof(typeName));

            // The passed parameter abbreviations is ignored!

            try
            {
                // With mustFind false the resolution service returns null for an unknown name, and
                // that null is reported as a success.
                Type value = _typeResolutionService.GetType(typeName, mustFind, ignoreCase);
                return ValueResult.Success(value);
            }
            catch (Exception ex)
            {
                // The detail records the name and the case flag before wrapping; mustFind is not
                // recorded.
                ex.AddDetail(
                    $"Getting type from type resolution service, name \"{typeName}\", ignoring case: {ignoreCase.ToYesOrNoString()}.");
                // Any exception ends here as a failed result, including the one thrown when
                // mustFind is true and no type matches.
                return ValueResult.Failure<Type>(ex);
            }
        }

        #endregion IGetTypeService Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private readonly ITypeResolutionService _typeResolutionService;

        /// <summary>
        /// Entries are never removed, so each resolution service passed to GetFrom stays referenced
        /// for the life of the AppDomain.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), ElementsNotNull, NotNull]
        private static readonly Dictionary<ITypeResolutionService, IGetTypeService> GetTypeServiceDictionary = new Dictionary<ITypeResolutionService, IGetTypeService>(ReferenceEqualityComparer<ITypeResolutionService>.Default);
    }
}
