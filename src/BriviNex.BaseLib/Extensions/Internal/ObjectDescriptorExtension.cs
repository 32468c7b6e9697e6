using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <c>ObjectDescriptor</c> class.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class ObjectDescriptorExtension
{
    /// <summary>
    /// Determines whether an object can be instantiated using this descriptor.
    /// </summary>
    /// <returns>True if an instance can be created, otherwise false.</returns>
    /// <remarks>
    /// <para>
    /// This method supports only in-process COM servers.
    /// </para>
    /// <para>
    /// This method cannot detect errors related to COM proxies or stubs.
    /// </para>
    /// </remarks>
    [Pure]
    public static bool CanInstantiate([NotNull] this ObjectDescriptor objectDescriptor)
    {
        // A null reference throws, while a descriptor whose IsNull is true just yields false.
        Always.RequiresNotNull(objectDescriptor);
        // Object descriptor must not be null. 
        if (objectDescriptor.IsNull)
        {
            return false;
        }

        IntPtr objectPointer;
            // Any failure, including an unsupported remote machine or unknown ProgID, is reported
            // as false.
            try
            {
                // Create an instance with IUnknown interface (based on COM specification)
                objectPointer = objectDescriptor.CreateInstance(new Guid("{00000000-0000-0000-C000-000000000046}"));
            }
            catch (Exception)
            {
                // Cannot create the object
                return false;
            }
        // Release the interface
        Marshal.Release(objectPointer);

        // The object is created and released at once, so a true result may cost a full server
        // start and says nothing about later creations.
        return true;
    }

    /// <summary>
    /// Creates a new instance of a COM object and returns an interface pointer to the created object.
    /// </summary>
    /// <param name="iid">Interface ID (IID) of the interface, for which an interface pointer is returned. Usually, <c>IUnknown</c> or <c>IDispatch</c> interface
    /// is used.</param>
    /// <returns>Interface pointer to the created object. Must be freed using <see cref="Marshal.Release"/> when no longer needed, to avoid a resource leak.</returns>
    /// <remarks>
    /// This method supports only in-process COM servers.
    /// </remarks>
    [PublicAPI]
    [Throws(typeof(Exception))]
    public static IntPtr CreateInstance([NotNull] this ObjectDescriptor objectDescriptor, Guid iid)
    {
        Always.RequiresNotNull(objectDescriptor);
        Always.RequiresState(!objectDescriptor.IsNull, Resource1.ObjectDescriptorExtension_CreateInstance_Cannot_create_an_instance_from_a_null_object_descriptor_);

        // Only local creation is supported, so a machine name fails before any lookup.
        if (!string.IsNullOrEmpty(objectDescriptor.MachineName))
        {
            throw new NotImplementedException("Remote object instantiation is not supported.").SetErrorId("BriviNex.{585E876E}");
        }

        // Determine CLSID
        Guid clsid = objectDescriptor.Clsid;
        // An empty CLSID means the descriptor identifies the class by ProgID in ServerClass.
        if (clsid == Guid.Empty)
        {
            // Determine CLSID from ProgID
            clsid = ProgIdToClsid(objectDescriptor.ServerClass);
        }

        // The caller owns the returned pointer and must release it.
        return Globals.CreateInstance(clsid, iid);
    }

    private static Guid ProgIdToClsid([NotNull] string progId)
    {
        return Globals.ClsidFromProgId(progId);
    }
}
