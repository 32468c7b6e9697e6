/*
 * Creates objects from a type name string: the name is resolved to a Type, then ActivatorUtilities
 * builds the instance with the given constructor arguments. Failures come back as the returned
 * exception instead of being thrown, and a null return means success. The constructor is private,
 * so Instance is the only way to use it.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Internal
{
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UniversalObjectActivator : IObjectActivator
    {
        private UniversalObjectActivator()
        {
        }

        public Exception TryCreateTypedInstance<TInstance>(string typeName, object[] args, out TInstance typedInstance)
        {
            Always.RequiresNotNull(typeName, nameof(typeName));

            Exception exception = TypeUtilities.EnrichedTryGetType(typeName, true, out Type type);
            if (exception != null)
            {
                // The out value is default(TInstance) whenever a resolution exception is returned
                // here.
                typedInstance = default(TInstance);
                return exception;
            }

            return ActivatorUtilities.TryCreateTypedInstance(type, args, out typedInstance);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly UniversalObjectActivator Instance = new UniversalObjectActivator();
    }
}
