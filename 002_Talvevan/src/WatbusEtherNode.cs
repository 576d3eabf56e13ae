/*
 * Plain holder of an address string and a name, both starting null.
 */
using System.Windows.Forms;

namespace Talvevan
{
    public class WatbusEtherNode
    {
        public string Address;
        public string Name;
    }
}
