/*
 * Reads BieuGiaHoaDon rows through DataProvider: all of them, one by IdBGHD, or those of one
 * IdLoaiHoaDon, with both lists ordered by IdBGHD.
 */
using System.Data;
using Npgsql;

namespace StudentHostel.DataObjectLayer
{
    public class BieuGiaHoaDonDAL
    {
        public DataTable SelectAll()
        {
            return new DataProvider().ExecuteQuery("SELECT * FROM BieuGiaHoaDon ORDER BY IdBGHD");
        }

        public DataTable SelectOnlyByIdBGHD(int idBGHD)
        {
            // An id with no row gives an empty table, not an error; the single-row read has no
            // ORDER BY.
            return new DataProvider().ExecuteQuery("SELECT * FROM BieuGiaHoaDon WHERE IdBGHD = @IdBGHD", new NpgsqlParameter("IdBGHD", idBGHD));
        }

        /// <summary>
        /// The plans of one bill type.
        /// </summary>
        public DataTable SelectListByIdLoaiBieuGia(int idLoaiHoaDon)
        {
            return new DataProvider().ExecuteQuery("SELECT * FROM BieuGiaHoaDon WHERE IdLoaiHoaDon = @IdLoaiHoaDon ORDER BY IdBGHD", new NpgsqlParameter("IdLoaiHoaDon", idLoaiHoaDon));
        }
    }
}
