/*
 * Empty class that only carries the namespace's internal-only attributes.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.DataTypes;

[UsedImplicitly]
[InternalOnlyNamespace(exported: false, supported: true)]
internal class NamespaceDoc { }
