namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Values are implicit (Object = 0 to Environment = 3), so reordering members changes them.
    /// </summary>
    internal enum UASdkCallType
    {
        Object,
        Method,
        Target,
        // ReSharper disable once UnusedMember.Global
        Environment,
    }
}
