using Alba.CsConsoleFormat;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Interaction
{
    /// <summary>
    /// Parameters of sequence tabular user interaction.
    /// </summary>
    /// <seealso cref="UserInteractionCollection.StartTableViewSequenceInteraction(ITreeSequence,TableViewSequenceInteractionParameters)"/>
    public class TableViewSequenceInteractionParameters : TableInteractionParameters
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public TableViewSequenceInteractionParameters()
            : base()
        {
        }

        /// <summary>
        /// Creates a new instance, duplicating parameters set in another instance of this type.
        /// </summary>
        /// <param name="parameters"></param>
        public TableViewSequenceInteractionParameters(TableViewSequenceInteractionParameters parameters)
            : base(Always.PassThroughNonNull(parameters, nameof(parameters)))
        {
        }

        /// <summary>
        /// Creates a new copy of the object.
        /// </summary>
        /// <returns>A copy of the object, which can be used independently.</returns>
        public override object Clone()
        {
            // Copies only base-class settings, because this type adds no state of its own.
            return DeepClone();
        }

        /// <summary>
        /// Creates a new copy of the object.
        /// </summary>
        /// <returns>A copy of the object, which can be used independently.</returns>
        private TableViewSequenceInteractionParameters DeepClone()
        {
            // Shares the copy constructor path with Clone, so any new field must be copied there
            // to survive cloning.
            return new TableViewSequenceInteractionParameters(this);
        }
    }
}
