/*
 * Event argument types that pass either a status text or an exception to subscribers; each keeps
 * its constructor value read-only, and StatusEventArgs also returns the text from ToString.
 */
using System;

namespace Talvevan.FlashLoader
{
    public class StatusEventArgs : EventArgs
    {
        private string message;

        public StatusEventArgs(string Message)
        {
            message = Message;
        }

        public string Message
        {
            get
            {
                return message;
            }
        }

        public override string ToString()
        {
            return message;
        }
    }


    public class UpdateFailedEventArgs : EventArgs
    {
        private Exception e;

        public UpdateFailedEventArgs(Exception e)
        {
            this.e = e;
        }

        public Exception ExceptionStatus
        {
            get
            {
                return e;
            }
        }
    }

}
