/*
 * One status entry with a type label, text and progress number.
 */
using System;

namespace Talvevan.Tftp
{
    class StatusMessageClass
    {
        public string MessageType;
        public string MessageText;
        public int Progress;
    }
}
