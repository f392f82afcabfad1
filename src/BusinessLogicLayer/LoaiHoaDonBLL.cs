/*
 * Returns IdLoaiHoaDon and TenLoaiHoaDon of every LoaiHoaDon row, ordered by id, through
 * LoaiHoaDonDAL.
 */
using System.Data;
using StudentHostel.DataObjectLayer;

namespace StudentHostel.BusinessLogicLayer
{
    public class LoaiHoaDonBLL
    {
        public DataTable SelectAll()
        {
            return new LoaiHoaDonDAL().SelectAll();
        }
    }
}
