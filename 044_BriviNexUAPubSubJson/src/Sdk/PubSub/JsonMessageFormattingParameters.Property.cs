using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <content>
    /// Defines a property of the <see cref="JsonMessageFormattingParameters"/> type.
    /// </content>
    // ReSharper disable once PartialTypeWithSinglePart
    public partial class JsonMessageFormattingParameters
    {
        /// <summary>
        /// The field starts at the default, so it is never null even before anything is assigned
        /// through the setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _indentChars = DefaultIndentChars;

        /// <summary>
        /// Gets or sets the character string to use when indenting.
        /// </summary>
        [NotNull]
        [DefaultValue(DefaultIndentChars)]
        [DisplayName("Indent Characters")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [Description("Gets or sets the character string to use when indenting.")]
        public string IndentChars
        {
            get { return _indentChars; }
            set
            {
                // Null is rejected here, which keeps the getter, Equals and GetHashCode free of
                // null checks. An empty string is accepted.
                Always.RequiresNotNull(value, nameof(value));
                _indentChars = value;
            }
        }
    }
}
