/*
 * Reads and writes HoaDon bills through DataProvider. The three info reads share SelectInfoSql,
 * whose LEFT JOINs keep a bill even when its staff, room, area or plan row is missing, leaving
 * those names null. OnSearch appends a WHERE clause of optional filters to that SQL. Insert and
 * UpdateOnlyByIdHD build the same twelve parameters with Parameters, and the update adds IdHD.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;

namespace StudentHostel.DataObjectLayer
{
    public class HoaDonDAL
    {
        /// <summary>
        /// Bills with the names of their staff, room, area, type and plan.
        /// </summary>
        private const String SelectInfoSql = "SELECT h.IdHD, h.MaHD, h.IdCBQL, c.HoTenCBQL, h.IdPhong, p.TenPhong, p.IdKhuVuc, k.TenKhuVuc,"
            + " b.IdLoaiHoaDon, l.TenLoaiHoaDon, h.IdBGHD, b.TenBG, b.SoTen, b.DonVi, h.SoTien, h.NgayLapBieu, h.NgayThu,"
            + " h.TgBatDau, h.TgKetThuc, h.GhiChu, h.TrangThai FROM HoaDon h"
            + " LEFT JOIN CanBoQuanLy c ON c.IdCBQL = h.IdCBQL LEFT JOIN Phong p ON p.IdPhong = h.IdPhong"
            + " LEFT JOIN KhuVuc k ON k.IdKhuVuc = p.IdKhuVuc LEFT JOIN BieuGiaHoaDon b ON b.IdBGHD = h.IdBGHD"
            + " LEFT JOIN LoaiHoaDon l ON l.IdLoaiHoaDon = b.IdLoaiHoaDon";

        public DataTable SelectInfo()
        {
            // The bill's type is reached through its plan (b.IdLoaiHoaDon), so a bill with no
            // matching BieuGiaHoaDon row has null type columns.
            return new DataProvider().ExecuteQuery(SelectInfoSql + " ORDER BY h.IdHD");
        }

        /// <summary>
        /// Each argument filters unless empty: "", 0, null or DateTime.MinValue, status -1.
        /// </summary>
        public DataTable OnSearch(String maHD, int idLoaiHoaDon, int idBGHD, int idCBQL, DateTime? tgBatDau, DateTime? tgKetThuc, DateTime? ngayLapBieu, DateTime? ngayThu, int idPhong, int idKhuVuc, int trangThai)
        {
            // An empty maHD gives strpos(h.MaHD, '') = 1, so every non-null code passes, but a
            // null maHD reaches SQL as NULL and no row passes. A DateTime? without a value, or
            // MinValue, becomes NULL and turns its filter off; the casts give that NULL a date
            // type to compare. tgBatDau and tgKetThuc bound an inclusive range, while NgayLapBieu
            // and NgayThu match by day, ignoring the time of day. A nonzero idKhuVuc is tested
            // against the room's area, so it drops bills whose room row is missing.
            return new DataProvider().ExecuteQuery(SelectInfoSql
                + " WHERE strpos(h.MaHD, @MaHD) > 0 AND (@IdLoaiHoaDon = 0 OR b.IdLoaiHoaDon = @IdLoaiHoaDon)"
                + " AND (@IdBGHD = 0 OR h.IdBGHD = @IdBGHD) AND (@IdCBQL = 0 OR h.IdCBQL = @IdCBQL)"
                + " AND (CAST(@TgBatDau AS date) IS NULL OR h.TgBatDau >= CAST(@TgBatDau AS date))"
                + " AND (CAST(@TgKetThuc AS date) IS NULL OR h.TgKetThuc <= CAST(@TgKetThuc AS date))"
                + " AND (CAST(@NgayLapBieu AS date) IS NULL OR CAST(h.NgayLapBieu AS date) = CAST(@NgayLapBieu AS date))"
                + " AND (CAST(@NgayThu AS date) IS NULL OR CAST(h.NgayThu AS date) = CAST(@NgayThu AS date))"
                + " AND (@IdPhong = 0 OR h.IdPhong = @IdPhong) AND (@IdKhuVuc = 0 OR p.IdKhuVuc = @IdKhuVuc)"
                + " AND (@TrangThai = -1 OR h.TrangThai = @TrangThai) ORDER BY h.IdHD",
                new NpgsqlParameter("MaHD", maHD), new NpgsqlParameter("IdLoaiHoaDon", idLoaiHoaDon), new NpgsqlParameter("IdBGHD", idBGHD),
                new NpgsqlParameter("IdCBQL", idCBQL), new NpgsqlParameter("TgBatDau", tgBatDau), new NpgsqlParameter("TgKetThuc", tgKetThuc),
                new NpgsqlParameter("NgayLapBieu", ngayLapBieu), new NpgsqlParameter("NgayThu", ngayThu), new NpgsqlParameter("IdPhong", idPhong),
                new NpgsqlParameter("IdKhuVuc", idKhuVuc), new NpgsqlParameter("TrangThai", trangThai));
        }

        public DataTable SelectInfoByIdHD(int idHD)
        {
            // An id with no bill gives an empty table, not an error.
            return new DataProvider().ExecuteQuery(SelectInfoSql + " WHERE h.IdHD = @IdHD", new NpgsqlParameter("IdHD", idHD));
        }

        public DataTable SelectByMaHD(String maHD)
        {
            // Returns the bare HoaDon columns for an exact code match, unlike OnSearch's substring
            // match.
            return new DataProvider().ExecuteQuery("SELECT * FROM HoaDon WHERE MaHD = @MaHD", new NpgsqlParameter("MaHD", maHD));
        }

        private static List<NpgsqlParameter> Parameters(String maHD, int idCBQL, int idPhong, double soTien, DateTime ngayLapBieu, DateTime? ngayThu, DateTime tgKetThuc, DateTime tgBatDau, String ghiChu, bool daXoa, int idBGHD, int trangThai)
        {
            // Returned as a List so UpdateOnlyByIdHD can append IdHD before converting it to an
            // array; Npgsql binds these by name, so their order need not follow the SQL.
            return new List<NpgsqlParameter>
            {
                new NpgsqlParameter("MaHD", maHD), new NpgsqlParameter("IdCBQL", idCBQL), new NpgsqlParameter("IdPhong", idPhong),
                new NpgsqlParameter("SoTien", soTien), new NpgsqlParameter("NgayLapBieu", ngayLapBieu), new NpgsqlParameter("NgayThu", ngayThu),
                new NpgsqlParameter("TgKetThuc", tgKetThuc), new NpgsqlParameter("TgBatDau", tgBatDau), new NpgsqlParameter("GhiChu", ghiChu),
                new NpgsqlParameter("DaXoa", daXoa), new NpgsqlParameter("IdBGHD", idBGHD), new NpgsqlParameter("TrangThai", trangThai)
            };
        }

        public bool Insert(String maHD, int idCBQL, int idPhong, double soTien, DateTime ngayLapBieu, DateTime? ngayThu, DateTime tgKetThuc, DateTime tgBatDau, String ghiChu, bool daXoa, int idBGHD, int trangThai)
        {
            // IdHD is not sent; PostgreSQL refusing the row comes back as false.
            return new DataProvider().ExecuteNonQuery("INSERT INTO HoaDon (MaHD, IdCBQL, IdPhong, SoTien, NgayLapBieu, NgayThu, TgKetThuc, TgBatDau, GhiChu, DaXoa, IdBGHD, TrangThai)"
                + " VALUES (@MaHD, @IdCBQL, @IdPhong, @SoTien, @NgayLapBieu, @NgayThu, @TgKetThuc, @TgBatDau, @GhiChu, @DaXoa, @IdBGHD, @TrangThai)",
                Parameters(maHD, idCBQL, idPhong, soTien, ngayLapBieu, ngayThu, tgKetThuc, tgBatDau, ghiChu, daXoa, idBGHD, trangThai).ToArray());
        }

        public bool UpdateOnlyByIdHD(String maHD, int idCBQL, int idPhong, double soTien, DateTime ngayLapBieu, DateTime? ngayThu, DateTime tgKetThuc, DateTime tgBatDau, String ghiChu, bool daXoa, int idBGHD, int idHD, int trangThai)
        {
            List<NpgsqlParameter> parameters = Parameters(maHD, idCBQL, idPhong, soTien, ngayLapBieu, ngayThu, tgKetThuc, tgBatDau, ghiChu, daXoa, idBGHD, trangThai);
            // IdHD fills only the WHERE clause; every other column, DaXoa included, is rewritten
            // from the arguments.
            parameters.Add(new NpgsqlParameter("IdHD", idHD));
            return new DataProvider().ExecuteNonQuery("UPDATE HoaDon SET MaHD = @MaHD, IdCBQL = @IdCBQL, IdPhong = @IdPhong, SoTien = @SoTien,"
                + " NgayLapBieu = @NgayLapBieu, NgayThu = @NgayThu, TgKetThuc = @TgKetThuc, TgBatDau = @TgBatDau, GhiChu = @GhiChu,"
                + " DaXoa = @DaXoa, IdBGHD = @IdBGHD, TrangThai = @TrangThai WHERE IdHD = @IdHD", parameters.ToArray());
        }

        public bool DeleteOnlyByIdHD(int idHD)
        {
            // False when no bill has idHD or PostgreSQL refuses the delete.
            return new DataProvider().ExecuteNonQuery("DELETE FROM HoaDon WHERE IdHD = @IdHD", new NpgsqlParameter("IdHD", idHD));
        }
    }
}
