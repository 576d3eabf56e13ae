/*
 * Describes one user interface page by its id, name id and security level, as page info callbacks
 * return it.
 */
namespace Talvevan.EZZone.Watbus
{
    public struct PageStructure
    {
        public int PageId;
        public int NameId;
        public int Security;       

        public PageStructure(int myPageId, int myNameId, int mySecurity)
        {
            PageId = myPageId;
            NameId = myNameId;
            Security = mySecurity;
        }
    }
}
