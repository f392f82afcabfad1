/*
 * Returns IdKhuVuc and TenKhuVuc of every KhuVuc row, ordered by id, through KhuVucDAL.
 */
using System.Data;
using StudentHostel.DataObjectLayer;

namespace StudentHostel.BusinessLogicLayer
{
    public class KhuVucBLL
    {
        public DataTable SelectAll()
        {
            return new KhuVucDAL().SelectAll();
        }
    }
}
