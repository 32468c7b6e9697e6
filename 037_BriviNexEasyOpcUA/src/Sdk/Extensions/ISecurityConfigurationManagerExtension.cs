/*
 * Writes a secured application's configuration to a file and returns some expected failures as
 * exceptions instead of throwing them, so callers can test the result for null.
 */
#nullable enable
using System;
using JetBrains.Annotations;
using Opc.Ua.Security;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    #region Type 'ISecurityConfigurationManagerExtension'

    internal static class ISecurityConfigurationManagerExtension
    {
        #region Extension Methods

        #region Public Extension Methods

        [CanBeNull]
        public static Exception? TryWriteConfiguration([NotNull] this ISecurityConfigurationManager securityConfigurationManager,
            [NotNull] string filePath, [NotNull] SecuredApplication securedApplication)
        {
            // Only the exception types caught below are returned. Any other exception from
            // WriteConfiguration still propagates to the caller.
            try
            {
                securityConfigurationManager.WriteConfiguration(filePath, securedApplication);
            }
            catch (System.Xml.XmlException exception)
            {
                return exception;
            }
            catch (System.IO.IOException exception)
            {
                return exception;
            }
            catch (System.UnauthorizedAccessException exception)
            {
                return exception;
            }
            catch (System.NotSupportedException exception)
            {
                return exception;
            }
            catch (System.Security.SecurityException exception)
            {
                return exception;
            }
            catch (System.Runtime.Serialization.SerializationException exception)
            {
                return exception;
            }
            catch (Opc.Ua.ServiceResultException exception)
            {
                return exception;
            }

            // Null means WriteConfiguration returned without throwing.
            return null;
        }
        #endregion
        #endregion
    }

    #endregion
}
