namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Values are implicit (Object = 0 to External = 5), so reordering members changes them.
    /// </summary>
    public enum UASdkCallType
    {
        Object,
        Method,
        Target,
        // ReSharper disable once UnusedMember.Global
        Environment,
        Client,
        External,
    }
}
