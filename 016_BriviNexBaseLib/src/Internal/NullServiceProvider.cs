/*
 * IServiceProvider that resolves no services: GetService rejects a null type and otherwise returns
 * null for every request, and the shared Instance spares callers from creating their own.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal
{
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class NullServiceProvider : IServiceProvider
    {
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            // The type is still checked, so a null argument fails instead of quietly returning
            // null.
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            return null;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public static readonly IServiceProvider Instance = new NullServiceProvider();
    }
}
