/*
 * Dialog data that carries a sendMessage event. OnSendMessage passes a string to its subscribers
 * and does nothing when there are none.
 */
namespace Zallezo
{
    public class InputData : DialogData
    {
        public delegate void SendMessage(string mesg);
        public event SendMessage sendMessage;

        public void OnSendMessage(string mesg)
        {
            if (sendMessage != null)
            {
                sendMessage(mesg);
            }
        }
    }
}
