using Alba.CsConsoleFormat;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Interaction
{
    /// <summary>
    /// Parameters of forest tabular user interaction.
    /// </summary>
    /// <seealso cref="UserInteractionCollection.StartTableViewForestInteraction(TreeForest,TableViewForestInteractionParameters)"/>
    public class TableViewForestInteractionParameters : TableInteractionParameters
    {
        /// <summary>
        /// The width of the "lead box" (see class <see cref="TablePanel" />).
        /// </summary>
        public int LeadWidth = 1;

        /// <summary>
        /// Defaults: indent of 3 characters per level, depth limit of 5 levels, and no cap on node
        /// column width until one is set.
        /// </summary>
        private int _indentWidth = 3;
        private int _maximumDepth = 5;
        private int _maximumNodeColumnWidth = int.MaxValue;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public TableViewForestInteractionParameters()
            : base()
        {
        }

        /// <summary>
        /// Creates a new instance, duplicating parameters set in another instance of this type.
        /// </summary>
        /// <param name="parameters"></param>
        public TableViewForestInteractionParameters(TableViewForestInteractionParameters parameters)
            : base(Always.PassThroughNonNull(parameters, nameof(parameters)))
        {
            // Copies the private backing fields directly, since the values were already validated
            // when the source was set; LeadWidth is a public field and is copied as is.
            LeadWidth = parameters.LeadWidth;
            _indentWidth = parameters._indentWidth;
            _maximumDepth = parameters._maximumDepth;
            _maximumNodeColumnWidth = parameters._maximumNodeColumnWidth;
            ShowKeyColumn = parameters.ShowKeyColumn;
        }

        /// <summary>
        /// The number of characters by which each tree level is indented.
        /// </summary>
        public int IndentWidth
        {
            get { return _indentWidth; }
            set
            {
                // At least one character per level, so each tree level stays visually distinct.
                Always.Requires<System.ArgumentOutOfRangeException>(value >= 1, nameof(value));
                _indentWidth = value;
            }
        }

        /// <summary>
        /// The maximum depth of the tree displayed by the user interaction. Zero (0) means user interaction on the root node only.
        /// </summary>
        public int MaximumDepth
        {
            get { return _maximumDepth; }
            set
            {
                // Zero is allowed and limits the interaction to the root node; negative depths are
                // rejected.
                Always.Requires<System.ArgumentOutOfRangeException>(value >= 0, nameof(value));
                _maximumDepth = value;
            }
        }

        /// <summary>
        /// Determines if the key field of the nodes shall be displayed inside a column separate from the node names.
        /// </summary>
        public bool ShowKeyColumn { get; set; }

        /// <summary>
        /// Maximum width of the column that contains the tree nodes.
        /// </summary>
        public int MaximumNodeColumnWidth
        {
            get { return _maximumNodeColumnWidth; }
            set
            {
                // Unlike the other setters, no exception type is given here, so a different
                // exception may be thrown for values below 1.
                Always.Requires(value >= 1, nameof(value));
                _maximumNodeColumnWidth = value;
            }
        }

        /// <summary>
        /// Creates a new copy of the object.
        /// </summary>
        /// <returns>A copy of the object, which can be used independently.</returns>
        public override object Clone()
        {
            // Delegates to the copy constructor so the copy carries both base and forest settings
            // as one independent object.
            return DeepClone();
        }

        /// <summary>
        /// Creates a new copy of the object.
        /// </summary>
        /// <returns>A copy of the object, which can be used independently.</returns>
        private TableViewForestInteractionParameters DeepClone()
        {
            return new TableViewForestInteractionParameters(this);
        }
    }
}
