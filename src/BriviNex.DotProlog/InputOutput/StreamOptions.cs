using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.DotProlog.InputOutput
{
    /// <summary>
    /// Properties of a Prolog Open operation.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class StreamOptions : IStreamOptions
    {
        /// <summary>
        /// The default value of the <see cref="EofAction"/> property.
        /// </summary>
        public const EofAction DefaultEofAction = EofAction.EofCode;

        /// <summary>
        /// Gets the default options.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static StreamOptions Default => new StreamOptions();

        /// <summary>
        /// Gets or sets the stream alias.
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the behavior on occurrence of the EOF character.
        /// </summary>
        public EofAction EofAction { get; set; } = DefaultEofAction;

        /// <summary>
        /// Gets or sets a value indicating whether it is required that the stream can reposition.
        /// </summary>
        public bool Reposition { get; set; }

        /// <summary>
        /// Gets or sets the type of the stream object's contents.
        /// </summary>
        public StreamType Type { get; set; }
    }
}
