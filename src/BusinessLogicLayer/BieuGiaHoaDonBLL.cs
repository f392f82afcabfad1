/*
 * Hands BieuGiaHoaDon queries to a new BieuGiaHoaDonDAL per call and returns its DataTable
 * unchanged, adding no checks of its own.
 */
using System.Data;
using StudentHostel.DataObjectLayer;

namespace StudentHostel.BusinessLogicLayer
{
    public class BieuGiaHoaDonBLL
    {
        public DataTable SelectAll()
        {
            return new BieuGiaHoaDonDAL().SelectAll();
        }

        public DataTable SelectOnlyByIdBGHD(int idBGHD)
        {
            return new BieuGiaHoaDonDAL().SelectOnlyByIdBGHD(idBGHD);
        }

        /// <summary>
        /// Matches rows on their IdLoaiHoaDon column, ordered by IdBGHD.
        /// </summary>
        public DataTable SelectListByIdLoaiBieuGia(int idLoaiHoaDon)
        {
            return new BieuGiaHoaDonDAL().SelectListByIdLoaiBieuGia(idLoaiHoaDon);
        }
    }
}
