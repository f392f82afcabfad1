/*
 * Passes Phong queries to a new PHONGDAL per call and returns its DataTable unchanged, with no
 * checks of its own.
 */
using System;
using System.Data;
using StudentHostel.DataObjectLayer;

namespace StudentHostel.BusinessLogicLayer
{
    public class PHONGBLL
    {
        public DataTable SelectAll()
        {
            return new PHONGDAL().SelectAll();
        }

        public DataTable SelectOnlyByIdPhong(int idPhong)
        {
            return new PHONGDAL().SelectOnlyByIdPhong(idPhong);
        }

        public DataTable SelectListByIdKhuVuc(int idKhuVuc)
        {
            return new PHONGDAL().SelectListByIdKhuVuc(idKhuVuc);
        }

        /// <summary>
        /// Empty texts and zero ids or counts turn their filter off; tenPhong must match the whole
        /// name, while ghiChu need only be contained.
        /// </summary>
        public DataTable SelectInfoWhere(String tenPhong, String ghiChu, int idKhuVuc, int idBGHD, int soLuongToiDa)
        {
            return new PHONGDAL().SelectInfoWhere(tenPhong, ghiChu, idKhuVuc, idBGHD, soLuongToiDa);
        }
    }
}
