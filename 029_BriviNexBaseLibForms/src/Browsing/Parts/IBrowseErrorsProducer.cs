/*
 * Raises BrowseErrorsEvent so that handlers such as IBrowseErrorsConsumer.ProcessBrowseErrorsEvent
 * receive browse errors.
 */
namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal interface IBrowseErrorsProducer
    {
        event System.EventHandler<BrowseErrorsEventArgs> BrowseErrorsEvent;
    }
}
