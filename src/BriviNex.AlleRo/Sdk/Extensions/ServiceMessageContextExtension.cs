using System.Reflection;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="ServiceMessageContext"/> type.
/// </summary>
// ReSharper disable once InconsistentNaming
internal static class ServiceMessageContextExtension
{
    /// <summary>
    /// This is resolved when the type initializes; a missing field makes every member of this class
    /// throw.
    /// </summary>
    [NotNull]
    private static readonly FieldInfo InternalNamespaceUrisFieldInfo =
        typeof(ServiceMessageContext).GetRequiredField("m_namespaceUris",
            BindingFlags.NonPublic | BindingFlags.Instance);

    #region Public Extension Methods

    /// <summary>
    /// Creates a clone of this object.
    /// </summary>
    /// <param name="serviceMessageContext">The service message context to operate on.</param>
    /// <returns>A clone of this object.</returns>
    [NotNull]
    // ReSharper disable once ReturnTypeCanBeNotNullable
    public static ServiceMessageContext Clone([NotNull] this ServiceMessageContext serviceMessageContext)
    {
        // The shallow copy shares all references, so the tables and factory below are replaced to
        // keep the clone from sharing them with the source.
        var result = (ServiceMessageContext) ObjectExtension.MemberwiseClone(serviceMessageContext);
        // Copying the URIs into a new table means later additions on either context do not show up
        // in the other.
        result.NamespaceUris = new NamespaceTable(serviceMessageContext.NamespaceUris.ToArray());
        result.ServerUris = new StringTable(serviceMessageContext.ServerUris.ToArray());
        // The factory is copied only shallowly; any collections held inside it may still be
        // shared.
        result.Factory = (IEncodeableFactory) ObjectExtension.MemberwiseClone(serviceMessageContext.Factory);
        return result;
    }

    /// <summary>
    /// Sets the namespace URIs.
    /// </summary>
    /// <param name="serviceMessageContext">The service message context to operate on.</param>
    /// <param name="namespaceUris">The namespace URIs.</param>
    public static void SetNamespaceUris(
        [NotNull] this ServiceMessageContext serviceMessageContext,
        [NotNull] NamespaceTable namespaceUris
    )
    {
        // Must call via reflection
        InternalNamespaceUrisFieldInfo.SetValue(serviceMessageContext, namespaceUris);
    }

    #endregion
}
