/*
 * Lists IdKhuVuc and TenKhuVuc of every KhuVuc row, ordered by IdKhuVuc.
 */
using System.Data;

namespace StudentHostel.DataObjectLayer
{
    public class KhuVucDAL
    {
        public DataTable SelectAll()
        {
            return new DataProvider().ExecuteQuery("SELECT IdKhuVuc, TenKhuVuc FROM KhuVuc ORDER BY IdKhuVuc");
        }
    }
}
