// Stand-in for DevExpress's ASPxEditors controls, built on the System.Web controls.
using System;
using System.Globalization;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxEditors
{
    public class ASPxTextBox : TextBox
    {
        public object Value
        {
            get { return Text; }
        }
    }

    public class ASPxMemo : TextBox
    {
        public ASPxMemo()
        {
            TextMode = TextBoxMode.MultiLine;
        }
    }

    public class ASPxLabel : Label
    {
    }

    public class ASPxButton : Button
    {
    }

    /// <summary>
    /// A text box holding a date as yyyy-MM-dd; an empty or unreadable text is DateTime.MinValue.
    /// </summary>
    public class ASPxDateEdit : TextBox
    {
        public DateTime Date
        {
            get
            {
                DateTime date;
                return DateTime.TryParse(Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.MinValue;
            }
            set { Text = value == DateTime.MinValue ? "" : value.ToString("yyyy-MM-dd"); }
        }
    }

    public class ASPxComboBox : DropDownList
    {
        public String ValueField
        {
            get { return DataValueField; }
            set { DataValueField = value; }
        }

        public String TextField
        {
            get { return DataTextField; }
            set { DataTextField = value; }
        }

        public object Value
        {
            get { return SelectedItem == null ? null : SelectedItem.Value; }
        }

        /// <summary>
        /// A disabled combo renders disabled, so its selection isn't posted nor changed.
        /// </summary>
        public override bool SupportsDisabledAttribute
        {
            get { return true; }
        }

        /// <summary>
        /// The selected item's display text; setting it selects the item shown with that text.
        /// </summary>
        public override String Text
        {
            get { return SelectedItem == null ? "" : SelectedItem.Text; }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].Text == value)
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
            }
        }
    }
}
