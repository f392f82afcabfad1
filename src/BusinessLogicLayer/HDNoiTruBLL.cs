/*
 * Returns the HDNoiTru rows with a given IdHD through HDNoiTruDAL, ordered by IdHDNoiTru.
 */
using System.Data;
using StudentHostel.DataObjectLayer;

namespace StudentHostel.BusinessLogicLayer
{
    public class HDNoiTruBLL
    {
        public DataTable SelectListByIdHD(int idHD)
        {
            return new HDNoiTruDAL().SelectListByIdHD(idHD);
        }
    }
}
