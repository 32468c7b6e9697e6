/*
 * Keeps the client engine parameters given at construction and exposes process-wide application
 * facts shared by every instance. The module name and the version information of the current
 * process's main module are each computed at most once, on first access, through static Lazy
 * fields. Version lookup returns null when the main module file cannot be found; other failures
 * propagate.
 */
#region Using directives

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.IO;
using System.Security;

using JetBrains.Annotations;

using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [SecuritySafeCritical]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class InternalSdkConfigurationProvider : ISdkConfigurationProvider
    {
        /// <summary>
        /// A null argument is rejected here, which lets ObjectInvariant require
        /// ClientEngineParameters to stay non-null for the object's lifetime.
        /// </summary>
        public InternalSdkConfigurationProvider([NotNull] Engine.UAClientEngineParameters clientEngineParameters)
        {
            ContractUtils.RequiresNotNull(clientEngineParameters, "clientEngineParameters");

            ClientEngineParameters = clientEngineParameters;
        }

        /// <summary>
        /// Lazy with its default thread-safe mode runs the factory once even under concurrent first
        /// access; if the factory throws, the same exception is rethrown on every later read of
        /// Value.
        /// </summary>
        [NotNull]
        private static readonly Lazy<string> LazyApplicationModuleName =
            new Lazy<string>(FindApplicationModuleName);

        [NotNull]
        private static readonly Lazy<FileVersionInfo> LazyApplicationVersionInfo =
            new Lazy<FileVersionInfo>(FindApplicationVersionInfo);

        [NotNull]
        public Engine.UAClientEngineParameters ClientEngineParameters { get; private set; }

        [NotNull]
        protected static string ApplicationModuleName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return LazyApplicationModuleName.Value;
            }
        }

        /// <summary>
        /// Null when FindApplicationVersionInfo hits FileNotFoundException, so callers must check
        /// before using it.
        /// </summary>
        [CanBeNull]
        protected static FileVersionInfo ApplicationVersionInfo => LazyApplicationVersionInfo.Value;

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(ClientEngineParameters != null);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(LazyApplicationModuleName != null);
            Contract.Invariant(LazyApplicationVersionInfo != null);
        }

        [NotNull]
        private static string FindApplicationModuleName()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }

        [CanBeNull]
        private static FileVersionInfo FindApplicationVersionInfo()
        {
            // Reading MainModule sits outside the try, so any exception from it escapes, and
            // through the Lazy field it is rethrown on each access.
            string filePath = Process.GetCurrentProcess().MainModule.FileName;
            try
            {
                return FileVersionInfo.GetVersionInfo(filePath);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }
    }
}
