/*
 * Maps each UAAttributeId to the .NET type of the value that attribute holds on the server,
 * through one switch in a single extension method. IDs with no fixed type (None,
 * DataTypeDefinition, Value) and any unlisted value fall back to object, so the method never
 * returns null.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Extensions
{
    /// <summary>
    /// Contains extension methods for <see cref="UAAttributeId"/>.
    /// </summary>
    [ComVisible(false)]
    public static class UAAttributeIdExtension
    {
        #region Public and Internal (i.e. accessible in C++/CLI as "public") Protocol

        /// <summary>
        /// A <see cref="System.Type"/> that identifies the type of data stored in the attribute on the server.
        /// </summary>
        /// <param name="attributeId">The value to use for this extension method.</param>
        /// <returns>
        /// A <see cref="System.Type"/> that identifies the type of data stored in the attribute on the server.
        /// </returns>
        [NotNull]
        public static Type GetAttributeType(this UAAttributeId attributeId)
        {
            // Each case returns at once, so the order of cases carries no meaning; add new
            // attribute IDs here or they fall through to object.
            switch (attributeId)
            {
                // No data type
                case UAAttributeId.None:
                    // None has no data at all, so the most general type is returned rather than a
                    // specific one.
                    return typeof(object);

                case UAAttributeId.AccessLevel:
                    // AccessLevel and UserAccessLevel map to the UAAccessLevels flags type, while
                    // the extended AccessLevelEx maps to a plain Int64.
                    return typeof(UAAccessLevels);

                case UAAttributeId.AccessLevelEx:
                    return typeof(Int64);

                case UAAttributeId.AccessRestrictions:
                    return typeof(Int32);

                case UAAttributeId.ArrayDimensions:
                    // ArrayDimensions is the one case mapped to a typed array, with one Int64 per
                    // dimension.
                    return typeof(Int64[]);

                case UAAttributeId.BrowseName:
                    return typeof(UAQualifiedName);

                case UAAttributeId.ContainsNoLoops:
                    return typeof(bool);

                case UAAttributeId.DataType:
                    return typeof(UANodeId);

                // Value depends on scenario
                case UAAttributeId.DataTypeDefinition:
                    // The type of DataTypeDefinition varies with the node, so only object fits
                    // every case.
                    return typeof(object);

                case UAAttributeId.Description:
                    return typeof(UALocalizedText);

                case UAAttributeId.DisplayName:
                    return typeof(UALocalizedText);

                case UAAttributeId.EventNotifier:
                    return typeof(Byte);

                case UAAttributeId.Executable:
                    return typeof(bool);

                case UAAttributeId.Historizing:
                    return typeof(bool);

                case UAAttributeId.InverseName:
                    return typeof(UALocalizedText);

                case UAAttributeId.IsAbstract:
                    return typeof(bool);

                case UAAttributeId.MinimumSamplingInterval:
                    return typeof(Double);

                case UAAttributeId.NodeClass:
                    return typeof(UANodeClass);

                case UAAttributeId.NodeId:
                    return typeof(UANodeId);

                case UAAttributeId.RolePermissions:
                    // Both permission attributes map to an untyped object array, leaving the
                    // element type to the caller.
                    return typeof(object[]);

                case UAAttributeId.Symmetric:
                    return typeof(bool);

                case UAAttributeId.UserAccessLevel:
                    return typeof(UAAccessLevels);

                case UAAttributeId.UserExecutable:
                    return typeof(bool);

                case UAAttributeId.UserRolePermissions:
                    return typeof(object[]);

                case UAAttributeId.UserWriteMask:
                    return typeof(Int64);

                // Actually, it could be an array, as well!
                case UAAttributeId.Value:
                    // The Value attribute takes the node's own data type, scalar or array, so
                    // object is the only common answer.
                    return typeof(object);

                case UAAttributeId.ValueRank:
                    return typeof(Int32);

                case UAAttributeId.WriteMask:
                    return typeof(Int64);

                default:
                {
                    // Reached for any value not listed above, such as an integer cast to
                    // UAAttributeId, so callers always get a usable type.
                    return typeof(object);
                }

            }
        }

        #endregion
    }
}
