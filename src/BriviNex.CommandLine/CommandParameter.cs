using System;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine
{
    /// <summary>
    /// A description of a parameter.
    /// </summary>
    public class CommandParameter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CommandParameter(string name, string description)
        {
            Always.RequiresNotNull(name, "name");
            Always.RequiresNotNull(description, "description");

            this.Description = description;
            this.Name = name;
        }

        /// <summary>
        /// Description of the parameter.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Name of the parameter.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Returns a string that represents this object.
        /// </summary>
        /// <returns>String representation.</returns>
        public override string ToString()
        {
            // The name is wrapped in angle brackets, as in "<format>". Composite syntax strings in
            // StockParameters embed parameters this way when they concatenate them.
            return "<" + this.Name + ">";
        }
    }
}
