/*
 * Declares a callback type that takes a new string value, a Node and two further strings, and
 * returns nothing.
 */
using CommonTools;

namespace Talvevan.Gui_Controllers
{
    public delegate void SendAnswerDelegate(string NewValue, Node MemberNode, string Target, string InstancesToChange);
}
