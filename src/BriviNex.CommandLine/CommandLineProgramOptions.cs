using System;
using System.ComponentModel;
using System.Globalization;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine
{
    /// <summary>
    /// Common options for console programs.
    /// </summary>
    public class CommandLineProgramOptions
    {
        /// <summary>
        /// Indicates whether abbreviations of command options are allowed, and values of enum options are
        /// case insensitive.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("Abbreviations")]
        public bool Abbreviations { get; set; } = true;

        /// <summary>
        /// Indicates whether incoming COM events should be cleared or not.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("Clear Events")]
        public bool ClearEvents { get; set; } = true;

        /// <summary>
        /// Indicates whether incoming COM events should be collected or not.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("Collect Events")]
        public bool CollectEvents { get; set; } = true;

        /// <summary>
        /// Indicates whether to expand macros in parameter values, or not.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("MacroExpansion")]
        public bool MacroExpansion { get; set; } = true;

        /// <summary>
        /// Indicates whether the user can break the program ('Ctrl + C' or EOF at 'Read') or not.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("UserBreak")]
        public bool UserBreak { get; set; } = true;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CommandLineProgramOptions()
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public CommandLineProgramOptions(CommandLineProgramOptions options)
        {
            Always.RequiresNotNull(options, "options");

            // Every settable property is copied here. A property added to the class must also be
            // added to this list, or copies will silently reset it to its default.
            Abbreviations = options.Abbreviations;
            Advanced = options.Advanced;
            AmbientOutput = options.AmbientOutput;
            CaseSensitive = options.CaseSensitive;
            ClearEvents = options.ClearEvents;
            CollectEvents = options.CollectEvents;
            MacroExpansion = options.MacroExpansion;
            UserBreak = options.UserBreak;
            View = options.View;
        }

        /// <summary>
        /// Indicates whether the program displays or performs something advanced.
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Advanced")]
        public bool Advanced { get; set; }

        /// <summary>
        /// Indicates whether each member operation and event handler should first display its self-identification, or not.
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Ambient Output")]
        public bool AmbientOutput { get; set; }

        /// <summary>
        /// Indicates whether the names of objects are case sensitive, or not.
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Case Sensitive")]
        public bool CaseSensitive { get; set; }

        /// <summary>
        /// Gets the string comparer with options based on the CaseSensitive property.
        /// </summary>
        [Browsable(false)]
        [DisplayName("String Comparer")]
        public StringComparer StringComparer
        {
            // InvariantCulture is passed, and ignoreCase is the inverse of CaseSensitive, so the
            // default of CaseSensitive false gives a case-insensitive comparer.
            get { return StringComparer.Create(CultureInfo.InvariantCulture, !this.CaseSensitive); }
        }

        /// <summary>
        /// Gets the string comparison based on the CaseSensitive property.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(StringComparison.OrdinalIgnoreCase)]
        [DisplayName("String Comparison")]
        public StringComparison StringComparison
        {
            get
            {
                // This getter uses ordinal comparison, while StringComparer uses culture-aware
                // invariant comparison, so the two can rank some strings differently.
                if (!this.CaseSensitive)
                    return StringComparison.OrdinalIgnoreCase;
                return StringComparison.Ordinal;
            }
        }

        /// <summary>
        /// Indicates how to reduce the presented information.
        /// </summary>
        [DefaultValue(ViewOptions.None)]
        [DisplayName("View")]
        public ViewOptions View { get; set; }

        /// <summary>
        /// Determines whether the StringComparer property should be persisted.
        /// </summary>
        protected bool ShouldSerializeStringComparer
        {
            // This follows the ShouldSerialize naming pattern. StringComparer is reported for
            // persistence only when CaseSensitive is true.
            get { return CaseSensitive; }
        }

        /// <summary>
        /// Gets a string representation of this object.
        /// </summary>
        /// <returns>String representation</returns>
        public override string ToString()
        {
            return "CommandLineProgramOptions";
        }
    }
}
