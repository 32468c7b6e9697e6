using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Interaction
{
    /// <summary>
    /// Parameters of value tabular user interaction.
    /// </summary>
    /// <seealso cref="UserInteractionCollection.StartTableViewValueInteraction(System.Type, object, TableViewValueInteractionParameters)"/>
    public class TableViewValueInteractionParameters : TableInteractionParameters
    {
        /// <summary>
        /// Default depth limit of 5 levels; zero is also valid.
        /// </summary>
        private int _maximumDepth = 5;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public TableViewValueInteractionParameters()
            : base()
        {
        }

        /// <summary>
        /// Creates a new instance, duplicating parameters set in another instance of this type.
        /// </summary>
        /// <param name="parameters"></param>
        public TableViewValueInteractionParameters(TableViewValueInteractionParameters parameters)
            : base(Always.PassThroughNonNull(parameters, nameof(parameters)))
        {
            // Base settings are copied by the base constructor; only the depth belongs to this
            // type.
            _maximumDepth = parameters._maximumDepth;
        }

        /// <summary>
        /// The maximum depth of the value displayed by the user interaction.
        /// </summary>
        public int MaximumDepth
        {
            get { return _maximumDepth; }
            set
            {
                // Negative depths are rejected; zero is accepted.
                Always.Requires<System.ArgumentOutOfRangeException>(value >= 0, nameof(value));
                _maximumDepth = value;
            }
        }


        /// <summary>
        /// Creates a new copy of the object.
        /// </summary>
        /// <returns>A copy of the object, which can be used independently.</returns>
        public override object Clone()
        {
            // Returns an object of the derived type, so callers can cast it back to the value
            // parameters.
            return DeepClone();
        }

        /// <summary>
        /// Creates a new copy of the object.
        /// </summary>
        /// <returns>A copy of the object, which can be used independently.</returns>
        private TableViewValueInteractionParameters DeepClone()
        {
            return new TableViewValueInteractionParameters(this);
        }
    }
}
