/*
 * Send packs a type, a text and a progress value into a StatusMessageClass and enqueues it, so a
 * consumer can dequeue them in order.
 */
using System;
using System.Collections.Generic;

namespace Talvevan.Tftp
{
    class MessageQueueClass
    {
        public Queue<StatusMessageClass> StatusQueue = new Queue<StatusMessageClass>();

 
        public void Send(string Type, string Text, int Progress)
        {
            StatusMessageClass Message = new StatusMessageClass();
            Message.MessageType = Type;
            Message.MessageText = Text;
            Message.Progress = Progress;

            StatusQueue.Enqueue(Message);
        }
    }
}
