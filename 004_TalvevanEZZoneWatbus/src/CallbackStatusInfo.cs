/*
 * Carries the outcome of an asynchronous Watbus call to the callbacks: one constructor fills in a
 * finished result, and the other starts a pending call as Incomplete with its connection and
 * identifier.
 */
using System;
namespace Talvevan.EZZone.Watbus
{
    public struct CallbackStatusInfo
    {
        public CallbackStatus Status;
        public Exception CallbackException;
        public string Message;
        public object Connection;
        public int UniqueId;

        public CallbackStatusInfo(CallbackStatus returnStatus, Exception returnException, string returnMessage)
        {
            // This constructor leaves Connection null and UniqueId zero, because a struct
            // constructor must assign every field.
            Status = returnStatus; CallbackException = returnException; Message = returnMessage;
            Connection = null;
            UniqueId = 0;
        } // end of constructor

        /// <summary>
        /// Used to construct status info for an asynch call
        /// </summary>
        public CallbackStatusInfo(Object Connection, int UniqueId)
        {
            this.Status = CallbackStatus.Incomplete;
            this.CallbackException = null;
            this.Message = null;
            this.Connection = Connection;
            this.UniqueId = UniqueId;
        } // end of constructor
    }
}
