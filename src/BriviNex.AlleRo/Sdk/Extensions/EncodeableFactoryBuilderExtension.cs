/*
 * Registers a list of types with an OPC UA encodeable factory builder by calling, through
 * reflection, a non-public AddEncodeableType method of the SDK's nested EncodeableFactoryBuilder
 * class. AddEncodeableTypes first scans any type named ObjectIds for public static fields ending
 * in "_Encoding_DefaultJson" and maps each stripped name to its encoding id. It then passes every
 * non-abstract type, together with that map, to the reflected method. The nested type and method
 * handles are resolved once in static fields, so the whole class depends on those non-public SDK
 * members being present.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
 using BriviNex.BaseLib.Extensions.Internal;
 using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    internal static class EncodeableFactoryBuilderExtension
    {
        private static void AddEncodeableType([NotNull] this IEncodeableFactoryBuilder encodeableFactoryBuilder, [NotNull] Type type,
            [ElementsNotNull, NotNull] Dictionary<string, ExpandedNodeId> unboundTypeIds)
        {
            // Each argument is checked for null, and the dictionary also per element, before the
            // reflected method is invoked on the builder instance.
            AddEncodeableTypeMethodInfo.FoldedInvoke(Check.PassThroughNonNull(encodeableFactoryBuilder, nameof(encodeableFactoryBuilder)),
                Check.PassThroughNonNull(type, nameof(type)),
                Check.PassThroughAllNonNull(unboundTypeIds, nameof(unboundTypeIds)));
        }
        #region Public extension methods

        [NotNull]
        public static IEncodeableFactoryBuilder AddEncodeableTypes([NotNull] this IEncodeableFactoryBuilder encodeableFactoryBuilder,
            [ElementsNotNull, NotNull] IReadOnlyList<Type> systemTypes)
        {
            // Build a dictionary of encoding types
            var unboundTypeIds = new Dictionary<string, ExpandedNodeId>();
            // ReSharper disable once ForCanBeConvertedToForeach
            for (int index = 0; index < systemTypes.Count; index++)
            {
                // NOTE: There is a hardcoded assumption that the class containing the relevant constants is called "ObjectIds"
                if (systemTypes[index].Name != "ObjectIds")
                    continue;
                var ids = systemTypes[index].GetFields(BindingFlags.Public | BindingFlags.Static);
                foreach (var constantInfo in ids)
                {
                    if (!constantInfo.Name.EndsWith("_Encoding_DefaultJson", StringComparison.Ordinal))
                        continue;
                    try
                    {
                        // Strips the suffix, so a constant named "Foo_Encoding_DefaultJson" yields
                        // the key "Foo". A later constant with the same stripped name overwrites
                        // the earlier entry.
                        string encodeableTypeName = constantInfo.Name[..^"_Encoding_DefaultJson".Length];
                        var field = constantInfo.GetValue(null);
                        // A plain NodeId is wrapped; any other value is cast. A value of another
                        // type throws inside the try, so that constant is left out of the map.
                        if (field is NodeId binaryEncodingId)
                            unboundTypeIds[encodeableTypeName] = new ExpandedNodeId(binaryEncodingId);
                        else
                            unboundTypeIds[encodeableTypeName] = (ExpandedNodeId) field;
                    }
                    catch
                    {
                    }
                }
            }
            // ReSharper disable once ForCanBeConvertedToForeach
            for (int index = 0; index < systemTypes.Count; index++)
            {
                // A static class reports IsAbstract as true, so a static ObjectIds class is
                // scanned above but never registered here.
                if (systemTypes[index].GetTypeInfo().IsAbstract)
                    continue;
                encodeableFactoryBuilder.AddEncodeableType(systemTypes[index], unboundTypeIds);
            }
            // The map is emptied once all types are added, and the builder is returned so calls
            // can be chained.
            unboundTypeIds.Clear();
            return encodeableFactoryBuilder;
        }

        #endregion
        #region Private constant fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private static readonly Type EncodeableFactoryBuilderType = typeof(EncodeableFactory).GetRequiredNestedType("EncodeableFactoryBuilder", BindingFlags.NonPublic);

        /// <summary>
        /// Selects the non-public instance overload taking a Type and a Dictionary&lt;string,
        /// ExpandedNodeId&gt;, the argument shapes that AddEncodeableType above passes in.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private static readonly MethodInfo AddEncodeableTypeMethodInfo = EncodeableFactoryBuilderType.GetRequiredMethod("AddEncodeableType",
            BindingFlags.Instance | BindingFlags.NonPublic, null, new[] {typeof(Type), typeof(Dictionary<string, ExpandedNodeId>)}, null);
        #endregion
    }
#pragma warning restore 1591
}
