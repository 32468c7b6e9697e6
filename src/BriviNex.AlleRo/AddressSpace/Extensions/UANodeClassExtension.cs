/*
 * Maps each OPC-UA node class to the attribute ids it must always have. One extension method
 * starts from four attributes that every node class shares and appends the extra attributes for
 * the given class. The result is a lazily concatenated sequence built on each call, with None
 * giving an empty array. A value that matches none of the listed classes gets only the four shared
 * attributes.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA;

using System.Runtime.InteropServices;
#endregion

namespace BriviNex.EasyOpc.UA.AddressSpace.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="UANodeClass" />.
    /// </summary>
    [ComVisible(false)]
    public static class UANodeClassExtension
    {
        /// <summary>
        /// Returns a reference to the collection of mandatory OPC-UA attributes of
        /// <paramref name="nodeClass" />.
        /// </summary>
        /// <param name="nodeClass">
        /// The <see cref="UANodeClass"/> value.
        /// </param>
        /// <returns>
        /// A reference to the collection of mandatory OPC-UA attributes of <paramref name="nodeClass" />.
        /// </returns>
        [NotNull]
        public static IEnumerable<UAAttributeId> GetMandatoryAttributeIds(this UANodeClass nodeClass)
        {
            // A new base array is created on every call, so no caller can change what a later call
            // returns. These four ids come first in every non-empty result.
            var requiredAttributeIds =
                new[]
                {
                    UAAttributeId.NodeId, UAAttributeId.NodeClass, UAAttributeId.BrowseName,
                    UAAttributeId.DisplayName
                };
            // Concat is deferred, so the list is put together while it is enumerated. Example:
            // Variable gives 4 + 6 = 10 ids, NodeId through DisplayName and then Value, DataType,
            // ValueRank, AccessLevel, UserAccessLevel, Historizing. None gives nothing, and a
            // value not listed here gives just the four shared ids.
            return nodeClass switch
            {
                UANodeClass.None => Array.Empty<UAAttributeId>(),
                UANodeClass.Object =>
                    requiredAttributeIds.Concat(new[] { UAAttributeId.EventNotifier }),
                UANodeClass.Variable => requiredAttributeIds.Concat(new[]
                {
                    UAAttributeId.Value, UAAttributeId.DataType, UAAttributeId.ValueRank,
                    UAAttributeId.AccessLevel, UAAttributeId.UserAccessLevel, UAAttributeId.Historizing,
                }),
                UANodeClass.Method => requiredAttributeIds.Concat(new[]
                {
                    UAAttributeId.Executable, UAAttributeId.UserExecutable,
                }),
                UANodeClass.ObjectType =>
                    requiredAttributeIds.Concat(new[] { UAAttributeId.IsAbstract }),
                UANodeClass.VariableType => requiredAttributeIds.Concat(new[]
                {
                    UAAttributeId.DataType, UAAttributeId.ValueRank, UAAttributeId.IsAbstract
                }),
                UANodeClass.ReferenceType => requiredAttributeIds.Concat(new[]
                {
                    UAAttributeId.IsAbstract, UAAttributeId.Symmetric
                }),
                UANodeClass.DataType =>
                    requiredAttributeIds.Concat(new[] { UAAttributeId.IsAbstract }),
                UANodeClass.View => requiredAttributeIds.Concat(new[]
                {
                    UAAttributeId.ContainsNoLoops, UAAttributeId.EventNotifier
                }),
                _ => requiredAttributeIds
            };
        }
    }
}
