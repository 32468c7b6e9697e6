using System;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.BaseLib.Extensions
{

/// <summary>
/// Extension methods for the <see cref="ObjectDescriptor" /> class.
/// </summary>

[SecuritySafeCritical]
[ComVisible(false)]
public static class ObjectDescriptorExtension
{
    #region CanInstantiate()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Returns a value indicating whether an object can be instantiated from the object descriptor.
    /// </summary>

    public static bool CanInstantiate(
        [NotNull] this ObjectDescriptor objectDescriptor)
    {
        Always.RequiresNotNull(objectDescriptor, nameof(objectDescriptor));
        // A null descriptor is answered before CreateInstance, which would throw for it.
        if (objectDescriptor.IsNull)
        {
            return false;
        }
        IntPtr instance;
        try
        {
            // The object really is created, so any side effects of its creation happen. Every
            // failure, including the NotSupportedException for a machine name, yields false.
            instance = objectDescriptor.CreateInstance(new Guid("{00000000-0000-0000-C000-000000000046}"));
        }
        catch (Exception)
        {
            return false;
        }
        // Success, release the COM object we created
        Marshal.Release(instance);
        return true;
    }

    #endregion

    #region CreateInstance()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Creates the instance from the specified object descriptor.
    /// </summary>
    /// <param name="objectDescriptor">Definition of the object to be created.</param>
    /// <param name="iid">
    /// COM interface ID (IID) of the interface that is returned in <paramref name="iid" />. Common IIDs can be found in <see cref="COM.Types.Iids"/>.
    /// </param>
    /// <returns>Pointer to a COM interface of the created object.</returns>
    /// <remarks>
    /// <note type="note">
    /// The <paramref name="objectDescriptor" /> must fully indicate the class to be new instantiated.
    /// That means its <see cref="ObjectDescriptor.ServerClass"/> property be set, and <see cref="ObjectDescriptor.MachineName"/>
    /// property should be either set appropriately, or be empty. This method does not use the <see cref="ObjectDescriptor.ServerInfo"/>
    /// or <see cref="ObjectDescriptor.ServerClassInfo"/> member, even if they are set in the <paramref name="objectDescriptor" />
    /// instance.
    /// </note>	
    /// </remarks>

    [SecuritySafeCritical]
    public static IntPtr CreateInstance(
        [NotNull] this ObjectDescriptor objectDescriptor, Guid iid)
    {
        Always.RequiresNotNull(objectDescriptor, nameof(objectDescriptor));
        Always.Requires<InvalidOperationException>(!objectDescriptor.IsNull, Resource1.ObjectDescriptorExtension_CreateInstance_Cannot_create_an_instance_from_a_null_object_descriptor_);
        // Note: The remote object instantiation is not supported here, as we have the limitation that the
        // (mscorlib) Activator.CreateInstance() method is not available on WindowsCE platforms.
        if (!string.IsNullOrEmpty(objectDescriptor.MachineName))
        {
            // Any non-empty machine name throws, even one naming the local computer.
            throw new NotSupportedException("Remote object instantiation is not supported.");
        }

        Guid clsid;
        // ServerClass may be CLSID text in any format Guid.TryParse accepts (braced or not).
        // Otherwise it is treated as a ProgID such as "Vendor.Component.1".
        if (!Guid.TryParse(objectDescriptor.ServerClass, out clsid))
        {
            clsid = ProgIdToClsid(objectDescriptor.ServerClass);
        }

        // The caller owns the returned interface pointer and must release it, as CanInstantiate
        // does.
        return Globals.CreateInstance(clsid, iid);
    }

    [SecuritySafeCritical]
    private static Guid ProgIdToClsid([NotNull] string progId)
    {
        return Globals.ClsidFromProgId(progId);
    }

    #endregion
}

}
