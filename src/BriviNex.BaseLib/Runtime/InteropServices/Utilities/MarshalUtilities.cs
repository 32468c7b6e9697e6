using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Runtime.InteropServices.Utilities
{
    /// <summary>
    /// Provides utility methods related to <b>Marshal</b> functionality.
    /// </summary>
    /// <seealso cref="System.Runtime.InteropServices.Marshal"/>
    [ComVisible(false)]
    public static class MarshalUtilities
    {
        /// <summary>
        /// Returns any COM interface exposed by the COM component of specific type <typeparamref name="T"/>.
        /// </summary>
        /// <param name="pUnk">
        /// A pointer to the <b>IUnknown</b> interface of the COM component.
        /// </param>
        /// <param name="t">
        /// The type of the interface that needs to be returned.<br/>
        /// The interface that is returned is the one that is associated with the <paramref name="pUnk"/> interface
        /// pointer passed in. So if you want to make a call on the <b>IPersist</b> interface of the COM component, pass
        /// in the type of this interface as the second argument.
        /// </param>
        /// <returns>
        /// An object that can be cast to the type of requested interface.
        /// </returns>
        [CanBeNull]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public static T GetTypedObjectForIUnknown<T>(IntPtr pUnk, [NotNull] Type t) where T: class
        {
            // Only the interface type is checked here; pUnk is passed through as given and must
            // point to a live IUnknown.
            ContractUtils.RequiresNotNull(t, "t");
            object returnObject = Marshal.GetTypedObjectForIUnknown(pUnk, t);
            // This is an explicit cast, so a result that is not assignable to T throws
            // InvalidCastException instead of returning null. A null result passes through because
            // T is a reference type.
            return (T)returnObject;
        }

        /// <summary>
        /// Converts a specified native VARIANT object to a corresponding managed reference.
        /// </summary>
        /// <param name="nativeVariant">
        /// An unmanaged VARIANT object to be converted to a managed object reference.
        /// </param>
        /// <param name="value">
        /// On return, contains a reference to the unmanaged VARIANT converted to a managed object, or <b>null</b>
        /// if the conversion did not succeed.
        /// </param>
        /// <param name="exception">
        /// On return, contains <b>null</b> if the conversion succeeded, or an exception that explains what the
        /// conversion failure was.
        /// </param>
        /// <seealso cref="M:System.Runtime.InteropServices.Marshal.GetObjectForNativeVariant(System.IntPtr)"/>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static void NativeVariantToValueOrException(
            IntPtr nativeVariant, [CanBeNull] out object value, [CanBeNull] out Exception exception)
        {
            // Initialize
            value = null;
            // Both outputs are set before the attempt. Every path therefore leaves value null
            // unless conversion succeeded, and exception null unless it failed.
            exception = null;

            // Only the interop exception types listed below are moved into the exception output.
            // Any other exception type propagates to the caller.
            try
            {
                // value is assigned only when the call returns, so a failed conversion keeps the
                // null set above.
                value = Marshal.GetObjectForNativeVariant(nativeVariant);
            }
            catch (ExternalException exc)
            {
                // COMException derives from ExternalException, so HRESULT failures from the
                // conversion land in this handler.
                exception = exc;
            }
            catch (InvalidComObjectException exc)
            {
                exception = exc;
            }
            catch (InvalidOleVariantTypeException exc)
            {
                exception = exc;
            }
            catch (MarshalDirectiveException exc)
            {
                exception = exc;
            }
            catch (NotSupportedException exc)
            {
                exception = exc;
            }
            catch (SafeArrayRankMismatchException exc)
            {
                exception = exc;
            }
            catch (SafeArrayTypeMismatchException exc)
            {
                exception = exc;
            }
        }
    }
}
