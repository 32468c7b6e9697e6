using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// Specifies that the decorated field or property reads and/or writes a node value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    [MeansImplicitUse]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UANodeAttribute : Attribute
    {
        /// <summary>
        /// Browse path.
        /// </summary>
        [CanBeNull]
        public string BrowsePath { get; set; }

        /// <summary>
        /// Node Id.
        /// </summary>
        [CanBeNull]
        public string NodeId { get; set; }

        /// <summary>
        /// Deferred exchange flag.
        /// </summary>
        public bool Deferred { get; set; }
    }
}
