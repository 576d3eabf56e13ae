/*
 * Holds no state; its only member is an empty constructor.
 */
using System.Windows.Forms;

using System.Net.Sockets;

namespace Talvevan.Services {
    class DisconnectServiceClass {
        public DisconnectServiceClass() { }
    }
}
