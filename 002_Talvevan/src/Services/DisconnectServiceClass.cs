/*
 * Declares a class with only an empty constructor and no state.
 */
namespace Talvevan.Services
{
    class DisconnectServiceClass
    {
        public DisconnectServiceClass()
        {
        }
    }
}
