/*
 * Exposes three certificate group node IDs as static read-only properties. Each one reads its
 * matching Directory_CertificateGroups entry from UAGdsObjectIds on every access, so nothing is
 * computed or stored here.
 */
namespace BriviNex.EasyOpc.UA.Gds.AddressSpace;

#pragma warning disable CA1052 // Static holder types should be Static or NotInheritable

[System.Runtime.InteropServices.ComVisible(false)]
public static class UACertificateGroupIds
{
    [JetBrains.Annotations.NotNull]
    public static BriviNex.EasyOpc.UA.AddressSpace.UANodeId DefaultApplicationGroup
    {
        get => EasyOpc.UA.Gds.UAGdsObjectIds.Directory_CertificateGroups_DefaultApplicationGroup;
    }

    [JetBrains.Annotations.NotNull]
    public static BriviNex.EasyOpc.UA.AddressSpace.UANodeId DefaultHttpsGroup
    {
        get => EasyOpc.UA.Gds.UAGdsObjectIds.Directory_CertificateGroups_DefaultHttpsGroup;
    }

    [JetBrains.Annotations.NotNull]
    public static BriviNex.EasyOpc.UA.AddressSpace.UANodeId DefaultUserTokenGroup
    {
        get => EasyOpc.UA.Gds.UAGdsObjectIds.Directory_CertificateGroups_DefaultUserTokenGroup;
    }
}
