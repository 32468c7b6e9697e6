/*
 * Writes a value as plain text. ViewValue writes the title, then dumps the object into a
 * GenericInteractionTextWriter up to Parameters.MaximumDepth, reporting a failed dump as an
 * information message instead of throwing. FormatFormat emits "D" followed by the depth when it
 * differs from the default, and ParseFormat sets the depth from the "!D#" specifier registered in
 * the constructor.
 */
using System;
using System.Linq;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.IO.Internal;

namespace BriviNex.CommandLine.Interaction
{

#region Type GenericInteractionWriteViewValueInteraction

internal class GenericInteractionWriteViewValueInteraction : GenericInteractionInteractionBase<WriteViewValueInteractionParameters>,
    IViewValueInteraction, ICloneable
{
    #region Construction

    public GenericInteractionWriteViewValueInteraction(IGenericInteraction genericInteraction) :
        this(genericInteraction, new WriteViewValueInteractionParameters())
    {
    }

    /// <summary>
    /// Every construction, including copies and clones, registers the "!D#" specifier on
    /// FormatParser.
    /// </summary>
    public GenericInteractionWriteViewValueInteraction(IGenericInteraction genericInteraction,
            WriteViewValueInteractionParameters parameters) :
        base(Always.PassThroughNonNull(genericInteraction, nameof(genericInteraction)),
            Always.PassThroughNonNull(parameters, nameof(parameters)))
    {
        // Register custom format specifiers
        FormatParser.AddSpecifier("!D#");
    }

    /// <summary>
    /// Copy constructor: the parameters are copied, while the IGenericInteraction reference is
    /// shared with the source instance.
    /// </summary>
    public GenericInteractionWriteViewValueInteraction(GenericInteractionWriteViewValueInteraction genericInteractionWriteViewValueInteraction) :
        this(Always.PassThroughNonNull(genericInteractionWriteViewValueInteraction, nameof(genericInteractionWriteViewValueInteraction)).GenericInteraction,
            new WriteViewValueInteractionParameters(Always.PassThroughNonNull(genericInteractionWriteViewValueInteraction, nameof(genericInteractionWriteViewValueInteraction)).Parameters))
    {
    }

    #endregion

    #region Private methods

    private GenericInteractionWriteViewValueInteraction DeepClone() =>
        new GenericInteractionWriteViewValueInteraction(this);

    #endregion

    #region IViewValueInteraction Members

    public virtual object Clone()
    {
        return DeepClone();
    }

    public bool ViewValue(IServiceProvider serviceProvider, object? value, Type showType, String? title,
        bool allowCancel)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        // The using block disposes the writer on every exit path, including after an error has
        // been reported.
        using (var tw = new GenericInteractionTextWriter(GenericInteraction, serviceProvider))
        {
            tw.Write(title + ": ");
            // Object dumping might fail with an exception (e.g. when a property getter throws)
            try
            {
                ObjectDumper.Write(value, Parameters.MaximumDepth, tw);
            }
            catch (Exception exception)
            {
                // The error becomes an information message, and the method still returns true.
                GenericInteraction.Information(serviceProvider, $"*** Error writing object: {exception.Message}");
            }
        }

        return true;
    }

#endregion

#region Protected methods

    /// <summary>
    /// Unlike the table view, this starts from an empty string rather than a base result, so only
    /// the depth is emitted: depth 2 gives "D2", and the default depth gives "".
    /// </summary>
    protected override string FormatFormat(WriteViewValueInteractionParameters parameters)
    {
        var defaultParameters = new WriteViewValueInteractionParameters();
        var result = "";
        // Append whatever base method did not handle.
        if (parameters.MaximumDepth != defaultParameters.MaximumDepth)
            result += FormattableString.Invariant($"D{parameters.MaximumDepth}");
        return result;
    }

    protected override WriteViewValueInteractionParameters ParseFormat(string format)
    {
        var result = new WriteViewValueInteractionParameters();
        // Only the first group returned by the parser is read. Elements other than "!D#" are
        // ignored, so unset values keep their defaults.
        foreach (var formatElement in FormatParser.Parse(format).First())
        {
            var cardinal = formatElement.Cardinal;
            if (formatElement.CustomSpecifier == "!D#")
            {
                result.MaximumDepth = cardinal!.Value;
            }
        }

        return result;
    }

    #endregion
}

#endregion

}
