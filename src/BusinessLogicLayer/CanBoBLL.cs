/*
 * Returns IdCBQL and HoTenCBQL of every CanBoQuanLy row through a new CanBoDAL.
 */
using System.Data;
using StudentHostel.DataObjectLayer;

namespace StudentHostel.BusinessLogicLayer
{
    public class CanBoBLL
    {
        public DataTable SelectAll()
        {
            return new CanBoDAL().SelectAll();
        }
    }
}
