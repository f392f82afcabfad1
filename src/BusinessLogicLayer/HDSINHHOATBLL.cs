/*
 * Reads, adds and updates HDSinhHoat rows through a new HDSINHHOATDAL per call, passing every
 * argument through unchanged. hieuChiSo is stored as given and is not derived from the two
 * readings here.
 */
using System.Data;
using StudentHostel.DataObjectLayer;

namespace StudentHostel.BusinessLogicLayer
{
    public class HDSINHHOATBLL
    {
        public DataTable SelectListByIdHD(int idHD)
        {
            return new HDSINHHOATDAL().SelectListByIdHD(idHD);
        }

        public bool Insert(double chiSoTruoc, double chiSoSau, double hieuChiSo, int idHD)
        {
            return new HDSINHHOATDAL().Insert(chiSoTruoc, chiSoSau, hieuChiSo, idHD);
        }

        /// <summary>
        /// Gives false when no row has idHDSH or PostgreSQL refuses the write; IdHD is rewritten
        /// too.
        /// </summary>
        public bool UpdateOnlyByIdHDSH(double chiSoTruoc, double chiSoSau, double hieuChiSo, int idHD, int idHDSH)
        {
            return new HDSINHHOATDAL().UpdateOnlyByIdHDSH(chiSoTruoc, chiSoSau, hieuChiSo, idHD, idHDSH);
        }
    }
}
