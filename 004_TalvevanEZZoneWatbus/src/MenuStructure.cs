/*
 * Describes a menu by its id, name id, security level and instance list; the constructor keeps the
 * caller's list itself, not a copy.
 */
using System.Collections.Generic;

namespace Talvevan.EZZone.Watbus
{
    public struct MenuStructure
    {
        public int MenuId;
        public int NameId;
        public int Security;
        public List<int> Instances;
        

        public MenuStructure(int myMenuId, int myNameId, int mySecurity, List<int> myInstances)
        {
            MenuId = myMenuId;
            NameId = myNameId;
            Security = mySecurity;
            Instances = myInstances;
        }
    }
}
