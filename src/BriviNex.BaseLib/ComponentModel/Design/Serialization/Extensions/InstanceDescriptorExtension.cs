/*
 * Runs an InstanceDescriptor's Invoke and reports failure by returning the exception instead of
 * throwing it. On success it returns null, with the created object in result; on failure it
 * returns the caught exception and leaves result null.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Design.Serialization.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="InstanceDescriptor"/>.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public static class InstanceDescriptorExtension
    {
        /// <summary>
        /// Tries to invoke specified instance descriptor and returns the result.
        /// </summary>
        [CanBeNull]
        public static Exception TryInvoke([NotNull] this InstanceDescriptor instanceDescriptor, [CanBeNull] out object result)
        {
            Always.RequiresNotNull(instanceDescriptor, nameof(instanceDescriptor));

            // Set before the try so result is null on every failure path. Invoke itself may return
            // null, so test the returned exception, not result.
            result = null;
            try
            {
                result = instanceDescriptor.Invoke();
            }
            catch (ArgumentException ex)
            {
                return ex;
            }
            catch (InvalidOperationException ex)
            {
                return ex;
            }
            catch (FieldAccessException ex)
            {
                return ex;
            }
            catch (MemberAccessException ex)
            {
                return ex;
            }
            catch (TargetException ex)
            {
                return ex;
            }
            catch (TargetInvocationException ex)
            {
                return ex;
            }
            catch (TargetParameterCountException ex)
            {
                return ex;
            }
            catch (NotSupportedException ex)
            {
                return ex;
            }
            catch (SecurityException ex)
            {
                return ex;
            }
            // Only the exception types listed above are caught; any other exception from Invoke
            // reaches the caller.
            return null;
        }
    }
}
