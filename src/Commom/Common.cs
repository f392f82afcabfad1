using System;
using System.Data;
using DevExpress.Web.ASPxEditors;
using MessageBox = per.forever.project.studenthostel.Commom.MessageBox;

namespace studenthostel.per.forever.project.studenthostel.Commom
{
    public class Common
    {
        /// <summary>
        /// Adds the "-- Xin lựa chọn --" row with value 0 and returns the table sorted, so it stands first.
        /// </summary>
        public static DataTable DataTableAddRowChoose(String valueField, String textField, String sort, DataTable dt)
        {
            DataRow row = dt.NewRow();
            row[valueField] = 0;
            row[textField] = "-- Xin lựa chọn --";
            dt.Rows.Add(row);
            dt.DefaultView.Sort = sort;
            return dt.DefaultView.ToTable();
        }

        /// <summary>
        /// Sets the date the text holds, or empties the editor when the text is no date.
        /// </summary>
        public static void SetValueDateTime(ASPxDateEdit dateEdit, String value)
        {
            DateTime date;
            dateEdit.Date = DateTime.TryParse(value, out date) ? date : DateTime.MinValue;
        }

        public static bool CheckTextBox(ASPxTextBox textBox, String name)
        {
            if (textBox.Text.Trim().Equals(""))
            {
                MessageBox.Show("[KTX] - Bạn chưa nhập " + name);
                return false;
            }
            return true;
        }

        public static bool CheckNumberFormat(String text, String name)
        {
            int number;
            if (!int.TryParse(text, out number))
            {
                MessageBox.Show("[KTX] - " + name + " phải là số nguyên");
                return false;
            }
            return true;
        }
    }
}
