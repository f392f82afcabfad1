/*
 * Reads Phong rows through DataProvider: all of them, one by IdPhong, those of one IdKhuVuc, or a
 * filtered list joined with the plan name. The lists are ordered by IdPhong.
 */
using System;
using System.Data;
using Npgsql;

namespace StudentHostel.DataObjectLayer
{
    public class PHONGDAL
    {
        public DataTable SelectAll()
        {
            return new DataProvider().ExecuteQuery("SELECT * FROM Phong ORDER BY IdPhong");
        }

        public DataTable SelectOnlyByIdPhong(int idPhong)
        {
            // An id with no room gives an empty table.
            return new DataProvider().ExecuteQuery("SELECT * FROM Phong WHERE IdPhong = @IdPhong", new NpgsqlParameter("IdPhong", idPhong));
        }

        public DataTable SelectListByIdKhuVuc(int idKhuVuc)
        {
            return new DataProvider().ExecuteQuery("SELECT * FROM Phong WHERE IdKhuVuc = @IdKhuVuc ORDER BY IdPhong", new NpgsqlParameter("IdKhuVuc", idKhuVuc));
        }

        /// <summary>
        /// Rooms with their plan's name; each argument filters unless "" or 0, the name matched whole.
        /// </summary>
        public DataTable SelectInfoWhere(String tenPhong, String ghiChu, int idKhuVuc, int idBGHD, int soLuongToiDa)
        {
            // For example, tenPhong "", ghiChu "", idKhuVuc 2 and the rest 0 give every room of
            // area 2. A null tenPhong or ghiChu becomes NULL, so its test is NULL and no row
            // passes. A room whose GhiChu is null fails any nonempty ghiChu filter. The LEFT JOIN
            // keeps rooms without a plan, with TenBG null. Since 0 means any, soLuongToiDa cannot
            // ask for rooms whose limit is zero.
            return new DataProvider().ExecuteQuery("SELECT p.*, b.TenBG FROM Phong p LEFT JOIN BieuGiaHoaDon b ON b.IdBGHD = p.IdBGHD"
                + " WHERE (@TenPhong = '' OR p.TenPhong = @TenPhong) AND (@GhiChu = '' OR strpos(p.GhiChu, @GhiChu) > 0)"
                + " AND (@IdKhuVuc = 0 OR p.IdKhuVuc = @IdKhuVuc) AND (@IdBGHD = 0 OR p.IdBGHD = @IdBGHD)"
                + " AND (@SoLuongToiDa = 0 OR p.SoLuongToiDa = @SoLuongToiDa) ORDER BY p.IdPhong",
                new NpgsqlParameter("TenPhong", tenPhong), new NpgsqlParameter("GhiChu", ghiChu), new NpgsqlParameter("IdKhuVuc", idKhuVuc),
                new NpgsqlParameter("IdBGHD", idBGHD), new NpgsqlParameter("SoLuongToiDa", soLuongToiDa));
        }
    }
}
