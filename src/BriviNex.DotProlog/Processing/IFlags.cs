namespace BriviNex.DotProlog.Processing
{
    /// <summary>
    /// The Prolog flags of a program or an environment.
    /// </summary>
    public interface IFlags
    {
    }
}
