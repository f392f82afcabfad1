/*
 * Inserts, lists and updates HDNoiTru rows through DataProvider with named parameters; writes
 * return true only when a row changed.
 */
using System.Data;
using Npgsql;

namespace StudentHostel.DataObjectLayer
{
    public class HDNoiTruDAL
    {
        public bool Insert(int idHD, int soLuongThucTe, int soLuongToiDa)
        {
            // IdHDNoiTru is not sent. A refusal from PostgreSQL comes back as false rather than an
            // exception.
            return new DataProvider().ExecuteNonQuery("INSERT INTO HDNoiTru (IdHD, SoLuongThucTe, SoLuongToiDa) VALUES (@IdHD, @SoLuongThucTe, @SoLuongToiDa)",
                new NpgsqlParameter("IdHD", idHD), new NpgsqlParameter("SoLuongThucTe", soLuongThucTe), new NpgsqlParameter("SoLuongToiDa", soLuongToiDa));
        }

        public DataTable SelectListByIdHD(int idHD)
        {
            // Ordering by IdHDNoiTru keeps the row order stable between calls; an unknown idHD
            // gives an empty table.
            return new DataProvider().ExecuteQuery("SELECT * FROM HDNoiTru WHERE IdHD = @IdHD ORDER BY IdHDNoiTru", new NpgsqlParameter("IdHD", idHD));
        }

        public bool UpdateOnlyByIdHDNoiTru(int idHD, int soLuongThucTe, int soLuongToiDa, int idHDNoiTru)
        {
            // All three columns are overwritten, IdHD included, so a caller must pass the current
            // value of any column it keeps; false when no row has idHDNoiTru.
            return new DataProvider().ExecuteNonQuery("UPDATE HDNoiTru SET IdHD = @IdHD, SoLuongThucTe = @SoLuongThucTe, SoLuongToiDa = @SoLuongToiDa WHERE IdHDNoiTru = @IdHDNoiTru",
                new NpgsqlParameter("IdHD", idHD), new NpgsqlParameter("SoLuongThucTe", soLuongThucTe), new NpgsqlParameter("SoLuongToiDa", soLuongToiDa),
                new NpgsqlParameter("IdHDNoiTru", idHDNoiTru));
        }
    }
}
