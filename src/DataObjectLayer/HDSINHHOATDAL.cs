/*
 * Lists, inserts and updates HDSinhHoat rows through DataProvider, sending the two readings and
 * their difference as doubles exactly as given.
 */
using System.Data;
using Npgsql;

namespace StudentHostel.DataObjectLayer
{
    public class HDSINHHOATDAL
    {
        public DataTable SelectListByIdHD(int idHD)
        {
            // Rows come back ordered by IdHDSH; an unknown idHD gives an empty table.
            return new DataProvider().ExecuteQuery("SELECT * FROM HDSinhHoat WHERE IdHD = @IdHD ORDER BY IdHDSH", new NpgsqlParameter("IdHD", idHD));
        }

        public bool Insert(double chiSoTruoc, double chiSoSau, double hieuChiSo, int idHD)
        {
            // HieuChiSo is written as passed and is not computed from chiSoTruoc and chiSoSau
            // here.
            return new DataProvider().ExecuteNonQuery("INSERT INTO HDSinhHoat (ChiSoTruoc, ChiSoSau, HieuChiSo, IdHD) VALUES (@ChiSoTruoc, @ChiSoSau, @HieuChiSo, @IdHD)",
                new NpgsqlParameter("ChiSoTruoc", chiSoTruoc), new NpgsqlParameter("ChiSoSau", chiSoSau), new NpgsqlParameter("HieuChiSo", hieuChiSo),
                new NpgsqlParameter("IdHD", idHD));
        }

        public bool UpdateOnlyByIdHDSH(double chiSoTruoc, double chiSoSau, double hieuChiSo, int idHD, int idHDSH)
        {
            // Every column is overwritten, IdHD too; false when idHDSH matches no row or
            // PostgreSQL refuses the write.
            return new DataProvider().ExecuteNonQuery("UPDATE HDSinhHoat SET ChiSoTruoc = @ChiSoTruoc, ChiSoSau = @ChiSoSau, HieuChiSo = @HieuChiSo, IdHD = @IdHD WHERE IdHDSH = @IdHDSH",
                new NpgsqlParameter("ChiSoTruoc", chiSoTruoc), new NpgsqlParameter("ChiSoSau", chiSoSau), new NpgsqlParameter("HieuChiSo", hieuChiSo),
                new NpgsqlParameter("IdHD", idHD), new NpgsqlParameter("IdHDSH", idHDSH));
        }
    }
}
