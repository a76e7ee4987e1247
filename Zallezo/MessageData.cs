/*
 * Dialog data that also carries a MessageInfo in an auto-property.
 */
namespace Zallezo
{
    public class MessageData : DialogData
    {
        public MessageInfo mesgInfo
        {
            get;
            set;
        }
    }
}
