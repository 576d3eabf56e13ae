/*
 * Names one member of one instance of a class by three integer ids, which the constructor sets.
 */
namespace Talvevan.EZZone.Watbus
{
    public struct Cmi
    {
        public int ClassId;
        public int MemberId;
        public int InstanceId;


        public Cmi(int myClass, int myMember, int myInstance)
        {
            this.ClassId = myClass;
            this.MemberId = myMember;
            this.InstanceId = myInstance;
        }
    }
}
