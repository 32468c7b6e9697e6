using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.DotProlog.InputOutput
{
    /// <summary>
    /// Properties of a Prolog Close operation.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class CloseOptions : ICloseOptions
    {
        /// <summary>
        /// The default value of the <see cref="Force"/> property.
        /// </summary>
        public const bool DefaultForce = false;

        /// <summary>
        /// Gets or sets a value indicating whether to force the stream to close regardless of any errors.
        /// </summary>
        public bool Force { get; set; }

        /// <summary>
        /// Gets the default close option values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static CloseOptions Default => new CloseOptions();
    }
}
