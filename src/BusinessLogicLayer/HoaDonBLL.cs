/*
 * Passes HoaDon reads, searches and writes to a new HoaDonDAL per call with the same arguments,
 * adding no validation. SelectInfo, OnSearch and SelectInfoByIdHD return bills joined with staff,
 * room, area, type and plan names, while SelectByMaHD returns the bare HoaDon columns. Writes
 * return a bool that is false when no row changed or PostgreSQL refused the command.
 */
using System;
using System.Data;
using StudentHostel.DataObjectLayer;

namespace StudentHostel.BusinessLogicLayer
{
    public class HoaDonBLL
    {
        public DataTable SelectInfo()
        {
            return new HoaDonDAL().SelectInfo();
        }

        /// <summary>
        /// Zero ids, an empty maHD, null dates and trangThai -1 each leave their filter off;
        /// trangThai 0 is a real status.
        /// </summary>
        public DataTable OnSearch(String maHD, int idLoaiHoaDon, int idBGHD, int idCBQL, DateTime? tgBatDau, DateTime? tgKetThuc, DateTime? ngayLapBieu, DateTime? ngayThu, int idPhong, int idKhuVuc, int trangThai)
        {
            return new HoaDonDAL().OnSearch(maHD, idLoaiHoaDon, idBGHD, idCBQL, tgBatDau, tgKetThuc, ngayLapBieu, ngayThu, idPhong, idKhuVuc, trangThai);
        }

        public DataTable SelectInfoByIdHD(int idHD)
        {
            return new HoaDonDAL().SelectInfoByIdHD(idHD);
        }

        public DataTable SelectByMaHD(String maHD)
        {
            return new HoaDonDAL().SelectByMaHD(maHD);
        }

        /// <summary>
        /// ngayThu may be null, and DataProvider sends a null or DateTime.MinValue date as NULL.
        /// </summary>
        public bool Insert(String maHD, int idCBQL, int idPhong, double soTien, DateTime ngayLapBieu, DateTime? ngayThu, DateTime tgKetThuc, DateTime tgBatDau, String ghiChu, bool daXoa, int idBGHD, int trangThai)
        {
            return new HoaDonDAL().Insert(maHD, idCBQL, idPhong, soTien, ngayLapBieu, ngayThu, tgKetThuc, tgBatDau, ghiChu, daXoa, idBGHD, trangThai);
        }

        public bool UpdateOnlyByIdHD(String maHD, int idCBQL, int idPhong, double soTien, DateTime ngayLapBieu, DateTime? ngayThu, DateTime tgKetThuc, DateTime tgBatDau, String ghiChu, bool daXoa, int idBGHD, int idHD, int trangThai)
        {
            return new HoaDonDAL().UpdateOnlyByIdHD(maHD, idCBQL, idPhong, soTien, ngayLapBieu, ngayThu, tgKetThuc, tgBatDau, ghiChu, daXoa, idBGHD, idHD, trangThai);
        }

        /// <summary>
        /// Deletes the row itself rather than setting DaXoa.
        /// </summary>
        public bool DeleteOnlyByIdHD(int idHD)
        {
            return new HoaDonDAL().DeleteOnlyByIdHD(idHD);
        }
    }
}
