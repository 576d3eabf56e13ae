using System;

namespace Talvevan.FlashLoader
{
    #region StatusEventArgs Class definition
    /// <summary>
    /// Event arguments that are raised by events in the Firmware Updater
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        /// <summary>
        /// Set only in the constructor, so listeners always read the message it was created with.
        /// </summary>
        private string message;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Message">Message to send</param>
        public StatusEventArgs(string Message)
        {
            // No null check is made, so a null message is kept and returned as null by Message and
            // ToString.
            message = Message;
        }

        /// <summary>
        /// Message to send 
        /// </summary>
        public string Message
        {
            get { return message; }
        }

        /// <summary>
        /// Convert data to string format
        /// </summary>
        /// <returns>String representation of the message being returned</returns>
        public override string ToString()
        {
            return message;
        }
    }
    #endregion
}
