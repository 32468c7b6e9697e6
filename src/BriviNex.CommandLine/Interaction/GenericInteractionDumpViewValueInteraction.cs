using System;
using System.Globalization;
using System.Linq;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.CommandLine.Interaction
{
    /// <summary>
    /// A specialized invocation via <see cref="IGenericInteraction"/>.
    /// </summary>
    internal class GenericInteractionDumpViewValueInteraction :
        BaseLib.Interaction.GenericInteractionInteractionBase<DumpViewValueInteractionParameters>, IViewValueInteraction
    {
        #region Constructors and Destructor

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="genericInteraction">Generic interaction to build upon.</param>
        public GenericInteractionDumpViewValueInteraction(IGenericInteraction genericInteraction)
            : this(Always.PassThroughNonNull(genericInteraction), new DumpViewValueInteractionParameters())
        {
        }

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="genericInteraction">Generic interaction to build upon.</param>
        /// <param name="parameters">Parameters to use.</param>
        public GenericInteractionDumpViewValueInteraction(IGenericInteraction genericInteraction, DumpViewValueInteractionParameters parameters)
            : base(Always.PassThroughNonNull(genericInteraction), Always.PassThroughNonNull(parameters))
        {
            // These specifiers must match the case labels in ParseFormat exactly, or parsed
            // elements are silently ignored.
            FormatParser.AddSpecifier(@"!F()");
            FormatParser.AddSpecifier(@"!L#");
            FormatParser.AddSpecifier(@"!P1");
        }

        /// <summary>
        /// Creates a copy of an instance of this class.
        /// </summary>
        public GenericInteractionDumpViewValueInteraction(
            GenericInteractionDumpViewValueInteraction genericInteractionDumpViewValueInteraction)
            : this(Always.PassThroughNonNull(genericInteractionDumpViewValueInteraction).GenericInteraction,
                new DumpViewValueInteractionParameters(Always.PassThroughNonNull(genericInteractionDumpViewValueInteraction).Parameters))
        {
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>The cloned instance.</returns>
        public virtual object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region IValueInteraction Members

        /// <summary>
        /// Views the specified value to the user.
        /// </summary>
        /// <param name="serviceProvider">
        /// Service provider for the interaction.
        /// </param>
        /// <param name="value">Value to be viewed.</param>
        /// <param name="showType">
        /// Type to which the value should be interpreted, for when we need to dump static value,
        /// like a structure whose runtime type is actually <see cref="Int32"/>.
        /// </param>
        /// <param name="title">Short description of the value (used e.g. in the title of a message box).</param>
        /// <param name="allowCancel">Determines whether the user should be allowed to cancel the interaction.</param>
        /// <returns>
        /// <para>
        /// <c>true</c> - the value was shown.
        /// </para>
        /// <para>
        /// <c>false</c> - the interaction was canceled, if <paramref name="allowCancel"/> is <c>true</c>.
        /// </para>
        /// </returns>
        public bool ViewValue(IServiceProvider serviceProvider, object? value, Type showType, string title, bool allowCancel)
        {
            Always.RequiresNotNull(serviceProvider);
            Always.RequiresNotNull(title);

            var parametersFormat = Parameters.Format;
            // An empty Format is passed as null, so FormatValue uses its default formatting.
            var valueFormatted = ObjectUtilities.FormatValue(value, string.IsNullOrEmpty(parametersFormat) ? null : parametersFormat, CultureInfo.CurrentCulture);

            GenericInteraction.Information(serviceProvider, title + ": ", valueFormatted);
            var dumpOptions = new DumpOptions()
                { MaxLevel = Parameters.MaximumLevel, SetPropertiesOnly = Parameters.OnlyPropertiesWithSetter };
            string dumped;
            try
            {
                // A failure while dumping becomes message text, so viewing still reports the value
                // as shown.
                dumped = ObjectDumper.Dump(value, dumpOptions);
            }
            catch (Exception exception)
            {
                dumped = FormattableString.Invariant($"*** Error dumping object: {exception.Message}");
            }

            // Skips the dump when it would only repeat the formatted value, comparing
            // case-insensitively.
            if (!string.Equals(dumped, valueFormatted, StringComparison.OrdinalIgnoreCase))
            {
                GenericInteraction.Information(serviceProvider, dumped);
            }

            return true;
        }

        #endregion

        #region Implementation of GenericInteractionInteractionBase<DumpViewValueInteractionParameters>

        /// <summary>
        /// Returns the format generated from the specified parameters.
        /// </summary>
        protected override string FormatFormat(DumpViewValueInteractionParameters parameters)
        {
            // Only settings that differ from a fresh default instance are written, in the order F,
            // L, P. For example, a changed Format "X" and a changed setter flag of true give
            // "F(X)P1".
            var defaults = new DumpViewValueInteractionParameters();
            var result = string.Empty;

            if (parameters.Format != defaults.Format)
            {
                result += FormattableString.Invariant($"F({parameters.Format})");
            }

            if (parameters.MaximumLevel != defaults.MaximumLevel)
            {
                result += FormattableString.Invariant($"L{parameters.MaximumLevel}");
            }

            if (parameters.OnlyPropertiesWithSetter != defaults.OnlyPropertiesWithSetter)
            {
                result += FormattableString.Invariant($"P{parameters.OnlyPropertiesWithSetter.To0Or1Integer()}");
            }

            return result;
        }

        /// <summary>
        /// Parses the specified format into parameters.
        /// </summary>
        protected override DumpViewValueInteractionParameters ParseFormat(string format)
        {
            var parameters = new DumpViewValueInteractionParameters();
            // Only the first group returned by the parser is read, and any further groups are
            // ignored.
            foreach (var formatElement in FormatParser.Parse(format).First())
            {
                var cardinal = formatElement.Cardinal;
                switch (formatElement.CustomSpecifier)
                {
                    case @"!F()":
                        parameters.Format = formatElement.Parameter;
                        break;

                    case @"!L#":
                        parameters.MaximumLevel = (int)cardinal!;
                        break;

                    case @"!P1":
                        // Any non-zero cardinal means true.
                        parameters.OnlyPropertiesWithSetter = (int)cardinal! != 0;
                        break;
                }
            }

            return parameters;
        }

        #endregion

        #region Deep Cloning

        private GenericInteractionDumpViewValueInteraction DeepClone()
        {
            return new GenericInteractionDumpViewValueInteraction(this);
        }

        #endregion
    }
}
