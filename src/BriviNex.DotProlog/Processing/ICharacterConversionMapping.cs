namespace BriviNex.DotProlog.Processing
{
    /// <summary>
    /// The character conversion mapping of a program (ISO <c>char_conversion/2</c>).
    /// </summary>
    public interface ICharacterConversionMapping
    {
    }
}
