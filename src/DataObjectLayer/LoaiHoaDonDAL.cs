/*
 * Lists IdLoaiHoaDon and TenLoaiHoaDon of every LoaiHoaDon row, ordered by IdLoaiHoaDon, through
 * DataProvider.
 */
using System.Data;

namespace StudentHostel.DataObjectLayer
{
    public class LoaiHoaDonDAL
    {
        public DataTable SelectAll()
        {
            return new DataProvider().ExecuteQuery("SELECT IdLoaiHoaDon, TenLoaiHoaDon FROM LoaiHoaDon ORDER BY IdLoaiHoaDon");
        }
    }
}
