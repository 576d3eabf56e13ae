/*
 * Holds an action string, a class instance and two unsigned 32-bit values; Action starts empty.
 */
using System;
using System.Windows.Forms;

using System.Net.Sockets;

namespace Talvevan.Services {
    class DelayedActionClass {
        public string Action;
        public ClassDataClass ClassInstance;
        public UInt32 Count;
        public UInt32 Data;

        public DelayedActionClass() {
            Action = "";
        }

    }

}
