/*
 * Lists IdCBQL and HoTenCBQL of every CanBoQuanLy row, ordered by IdCBQL.
 */
using System.Data;

namespace StudentHostel.DataObjectLayer
{
    public class CanBoDAL
    {
        public DataTable SelectAll()
        {
            return new DataProvider().ExecuteQuery("SELECT IdCBQL, HoTenCBQL FROM CanBoQuanLy ORDER BY IdCBQL");
        }
    }
}
