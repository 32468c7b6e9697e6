/*
 * Empty internal class; UsedImplicitly keeps JetBrains analysis from reporting it as unused.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Net.NetworkInformation;

[UsedImplicitly]
internal class NamespaceDoc;
