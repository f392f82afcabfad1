/*
 * Lists bill records in a grid and lets the user search, page, create, edit and delete them from
 * one page. On the first request the page binds every bill and fills the lookup combos; every
 * later search, page change or page-size change rebinds the grid through OnSearch with the current
 * search filters. A single popup dialog serves both create and edit. lkbtAddNew_Click and
 * lkbtEditShow_Click decide which save button shows and which fields can be changed, and the edit
 * handler fills the dialog from the first selected row. The bill type picks the detail panel and
 * detail table: types 1 and 2 use ChiSoTruoc/ChiSoSau, type 3 uses SoLuongThucTe/SoLuongToiDa.
 * Linked combos keep area with room, and bill type with tariff, in step.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using log4net;
using studenthostel.per.forever.project.studenthostel.Commom;
using MessageBox = per.forever.project.studenthostel.Commom.MessageBox;


namespace studenthostel.View.Managements
{
    /// <summary>
    /// The page holds no state of its own beyond its server controls and the RowCount view-state
    /// entry, so every handler reads its inputs back from the controls on each postback.
    /// </summary>
    public class ManagementBills : System.Web.UI.Page
    {
        /// <summary>
        /// Server controls declared for the markup. ASP.NET wires each field to the control whose
        /// ID matches the field name, so renaming a field needs the same change in the .aspx.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        /// <summary>
        /// Search bar controls. OnSearch reads all of them on every rebind, so each combo needs a
        /// value that parses as an int.
        /// </summary>
        protected DevExpress.Web.ASPxEditors.ASPxTextBox txtMaHDSearch;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbCBQLSearch;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbLoaiHoaDonSearch;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbLoaiBieuGiaHoaDonSearch;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbTrangThaiHoaDonSearch;
        protected DevExpress.Web.ASPxEditors.ASPxDateEdit dateNgayBatDauSearch;
        protected DevExpress.Web.ASPxEditors.ASPxDateEdit dateNgayKetThucSearch;
        protected DevExpress.Web.ASPxEditors.ASPxDateEdit dateNgayTaoHoaDonSearch;
        protected DevExpress.Web.ASPxEditors.ASPxDateEdit dateNgayThuTienSearch;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbKhuVucSearch;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbPhongSearch;
        protected DevExpress.Web.ASPxEditors.ASPxButton bntSearch;
        protected DevExpress.Web.ASPxEditors.ASPxButton bntExport;
        protected System.Web.UI.WebControls.DropDownList ddlPageSize;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.LinkButton lkbtAddNew;
        protected System.Web.UI.WebControls.Image ImageEdit;
        protected System.Web.UI.WebControls.LinkButton lkbtEditShow;
        protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.WebControls.LinkButton lbtDeletes;
        /// <summary>
        /// Main grid. Handlers read the IdHD column of its selection, so that field must stay in
        /// the grid's data.
        /// </summary>
        protected DevExpress.Web.ASPxGridView.ASPxGridView GridChange;
        protected DevExpress.Web.ASPxPopupControl.ASPxPopupControl dialogForm;
        protected DevExpress.Web.ASPxPopupControl.PopupControlContentControl PopupControlContentControl1;
        protected DevExpress.Web.ASPxPanel.ASPxPanel Panel1;
        protected DevExpress.Web.ASPxPanel.PanelContent PanelContent1;
        /// <summary>
        /// Dialog editors shared by create and edit. txtIdHD is hidden but carries the IdHD that
        /// bntEditSaveDialog_Click parses to find the bill.
        /// </summary>
        protected DevExpress.Web.ASPxEditors.ASPxTextBox txtMaHDDialog;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbCBQLDialog;
        protected DevExpress.Web.ASPxEditors.ASPxTextBox txtIdHD;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbLoaiHoaDonDialog;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbLoaiBieuGiaHoaDonDialog;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbTrangThaiHoaDonDialog;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbKhuVucDialog;
        protected DevExpress.Web.ASPxEditors.ASPxComboBox cbbPhongDialog;
        /// <summary>
        /// Detail panel for type 3 bills, holding the SoLuongThucTe and SoLuongToiDa boxes.
        /// </summary>
        protected DevExpress.Web.ASPxPanel.ASPxPanel pnlHDNoiTruDialog;
        protected DevExpress.Web.ASPxEditors.ASPxTextBox txtSoLuongThucTeDialog;
        protected DevExpress.Web.ASPxEditors.ASPxTextBox txtSoLuongToiDaDialog;
        /// <summary>
        /// Detail panel for type 1 and type 2 bills, holding ChiSoTruoc, ChiSoSau and their
        /// difference.
        /// </summary>
        protected DevExpress.Web.ASPxPanel.ASPxPanel pnlHDSinhHoatDialog;
        protected DevExpress.Web.ASPxEditors.ASPxTextBox txtChiSoTruocDialog;
        protected DevExpress.Web.ASPxEditors.ASPxTextBox txtChiSoSauDialog;
        protected DevExpress.Web.ASPxEditors.ASPxTextBox txtHieuSoDialog;
        protected DevExpress.Web.ASPxEditors.ASPxLabel lblDonViDialog;
        protected DevExpress.Web.ASPxEditors.ASPxDateEdit dateNgayBatDauDialog;
        protected DevExpress.Web.ASPxEditors.ASPxDateEdit dateNgayKetThucDialog;
        protected DevExpress.Web.ASPxEditors.ASPxDateEdit dateNgayTaoHoaDonDialog;
        protected DevExpress.Web.ASPxEditors.ASPxDateEdit dateNgayThuTienDialog;
        protected DevExpress.Web.ASPxEditors.ASPxMemo txtGhiChuDialog;
        protected DevExpress.Web.ASPxEditors.ASPxButton bntNewSaveDialog;
        protected DevExpress.Web.ASPxEditors.ASPxButton bntEditSaveDialog;
        protected DevExpress.Web.ASPxEditors.ASPxButton bntCancel;

        /// <summary>
        /// Holds the row count of the most recent bind. It is used only for the "All" page size,
        /// which is chosen on a later request, so it is kept in view state.
        /// </summary>
        private int RowCount
        {
            // When nothing has been stored yet the getter returns 0. The "All" page size then
            // becomes 1 through the Math.Max in ddlPageSize_SelectedIndexChanged.
            get { return ViewState["RowCount"] == null ? 0 : (int)ViewState["RowCount"]; }
            set { ViewState["RowCount"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The grid and lists are bound only on the first request. Postbacks keep the controls'
            // state and rebind the grid through OnSearch, so rebinding here would reset the user's
            // search choices.
            if (!IsPostBack)
            {
                LoadData();
                LoadCombobox();
            }
        }

        /// <summary>
        /// Fetches each lookup table once and binds the same DataTable to both the search combo and
        /// the dialog combo. The first row is selected, which is the index the change handlers
        /// below treat as "nothing chosen".
        /// </summary>
        public void LoadCombobox()
        {
            //// Phong 
            DataTable dtPhong = Common.DataTableAddRowChoose("IdPhong", "TenPhong", "IdPhong ASC", new StudentHostel.BusinessLogicLayer.PHONGBLL().SelectAll());

            // ValueField and TextField are set before DataBind so the items get ids as values and
            // names as text. The selection code later compares those values as strings against id
            // columns.
            cbbPhongSearch.DataSource = dtPhong; // Datasource
            cbbPhongSearch.ValueField = "IdPhong";
            cbbPhongSearch.TextField = "TenPhong";
            cbbPhongSearch.SelectedIndex = 0;
            cbbPhongSearch.DataBind();

            cbbPhongDialog.DataSource = dtPhong; // Datasource
            cbbPhongDialog.ValueField = "IdPhong";
            cbbPhongDialog.TextField = "TenPhong";
            cbbPhongDialog.SelectedIndex = 0;
            cbbPhongDialog.DataBind();

            //// Khu vu
            DataTable dtKhuVuc = Common.DataTableAddRowChoose("IdKhuVuc", "TenKhuVuc", "IdKhuVuc ASC", new StudentHostel.BusinessLogicLayer.KhuVucBLL().SelectAll());
            cbbKhuVucSearch.DataSource = dtKhuVuc; // Datasource
            cbbKhuVucSearch.ValueField = "IdKhuVuc";
            cbbKhuVucSearch.TextField = "TenKhuVuc";
            cbbKhuVucSearch.SelectedIndex = 0;
            cbbKhuVucSearch.DataBind();


            cbbKhuVucDialog.DataSource = dtKhuVuc; // Datasource
            cbbKhuVucDialog.ValueField = "IdKhuVuc";
            cbbKhuVucDialog.TextField = "TenKhuVuc";
            cbbKhuVucDialog.SelectedIndex = 0;
            cbbKhuVucDialog.DataBind();

            // Bill types feed both type combos. The dialog handlers compare the selected value
            // with "1", "2" and "3" to choose a panel.
            DataTable dtLoaiHoaDon = Common.DataTableAddRowChoose("IdLoaiHoaDon", "TenLoaiHoaDon", "IdLoaiHoaDon ASC", new StudentHostel.BusinessLogicLayer.LoaiHoaDonBLL().SelectAll());
            cbbLoaiHoaDonSearch.DataSource = dtLoaiHoaDon; // Datasource
            cbbLoaiHoaDonSearch.ValueField = "IdLoaiHoaDon";
            cbbLoaiHoaDonSearch.TextField = "TenLoaiHoaDon";
            cbbLoaiHoaDonSearch.SelectedIndex = 0;
            cbbLoaiHoaDonSearch.DataBind();

            cbbLoaiHoaDonDialog.DataSource = dtLoaiHoaDon; // Datasource
            cbbLoaiHoaDonDialog.ValueField = "IdLoaiHoaDon";
            cbbLoaiHoaDonDialog.TextField = "TenLoaiHoaDon";
            cbbLoaiHoaDonDialog.SelectedIndex = 0;
            cbbLoaiHoaDonDialog.DataBind();

            // The tariff table's SoTen and DonVi columns are read later for amounts and the unit
            // label, but the combos show only TenBG.
            DataTable dtBieuGia = Common.DataTableAddRowChoose("IdBGHD", "TenBG", "IdBGHD ASC", new StudentHostel.BusinessLogicLayer.BieuGiaHoaDonBLL().SelectAll());
            cbbLoaiBieuGiaHoaDonSearch.DataSource = dtBieuGia; // Datasource
            cbbLoaiBieuGiaHoaDonSearch.ValueField = "IdBGHD";
            cbbLoaiBieuGiaHoaDonSearch.TextField = "TenBG";
            cbbLoaiBieuGiaHoaDonSearch.SelectedIndex = 0;
            cbbLoaiBieuGiaHoaDonSearch.DataBind();

            cbbLoaiBieuGiaHoaDonDialog.DataSource = dtBieuGia; // Datasource
            cbbLoaiBieuGiaHoaDonDialog.ValueField = "IdBGHD";
            cbbLoaiBieuGiaHoaDonDialog.TextField = "TenBG";
            cbbLoaiBieuGiaHoaDonDialog.SelectedIndex = 0;
            cbbLoaiBieuGiaHoaDonDialog.DataBind();

            //// Cán bộ
            DataTable dtCBQL = Common.DataTableAddRowChoose("IdCBQL", "HoTenCBQL", "IdCBQL ASC", new StudentHostel.BusinessLogicLayer.CanBoBLL().SelectAll());
            cbbCBQLSearch.DataSource = dtCBQL; // Datasource
            cbbCBQLSearch.ValueField = "IdCBQL";
            cbbCBQLSearch.TextField = "HoTenCBQL";
            cbbCBQLSearch.SelectedIndex = 0;
            cbbCBQLSearch.DataBind();

            cbbCBQLDialog.DataSource = dtCBQL; // Datasource
            cbbCBQLDialog.ValueField = "IdCBQL";
            cbbCBQLDialog.TextField = "HoTenCBQL";
            cbbCBQLDialog.SelectedIndex = 0;
            cbbCBQLDialog.DataBind();


        }


        /// <summary>
        /// Binds every bill from SelectInfo into the grid with no filter. RowCount is stored so a
        /// later "All" page size can use it. Any failure is shown as a message, and the grid stays
        /// as it was.
        /// </summary>
        public void LoadData()
        {

            try
            {
                DataTable dt = new StudentHostel.BusinessLogicLayer.HoaDonBLL().SelectInfo();
                // Stored before binding so the count matches exactly what the grid received.
                this.RowCount = dt.Rows.Count;
                GridChange.DataSource = dt;
                GridChange.DataBind();

            }
            catch (Exception e)

            {
                MessageBox.Show("[Error] - " + e.Message);
            }
        }

        /// <summary>
        /// Rebuilds the grid from the current search controls. It is the shared refresh used after
        /// search, paging, page-size change, create, edit and delete. It has no try/catch, so a
        /// parse failure goes up to the calling handler.
        /// </summary>
        public void OnSearch()
        {
            String maHD = txtMaHDSearch.Text;
            // Each combo's Value is parsed as an int. The "nothing chosen" row therefore has to
            // carry a numeric value, and what that value means as a filter is decided inside
            // HoaDonBLL.OnSearch.
            int loaiHoaDon = int.Parse(cbbLoaiHoaDonSearch.Value.ToString());
            int loaiBieuGiaHoaDon = int.Parse(cbbLoaiBieuGiaHoaDonSearch.Value.ToString());
            int cbql = int.Parse(cbbCBQLSearch.Value.ToString());
            // The status combo is not bound in LoadCombobox, so its items come from the markup and
            // are read through SelectedItem.
            int trangThaiHoaDon = int.Parse(cbbTrangThaiHoaDonSearch.SelectedItem.Value.ToString());
            DateTime? ngayBD = dateNgayBatDauSearch.Date;
            DateTime? ngayKT = dateNgayKetThucSearch.Date;
            DateTime? ngayTaoHoaDon = dateNgayTaoHoaDonSearch.Date;
            DateTime? ngayThuTien = dateNgayThuTienSearch.Date;
            int phong = int.Parse(cbbPhongSearch.Value.ToString());
            int khuVuc = int.Parse(cbbKhuVucSearch.Value.ToString());

            // All eleven filters go to the BLL together, so every search field takes part in every
            // refresh, including page changes.
            DataTable dt = new StudentHostel.BusinessLogicLayer.HoaDonBLL().OnSearch(maHD, loaiHoaDon, loaiBieuGiaHoaDon, cbql, ngayBD, ngayKT, ngayTaoHoaDon, ngayThuTien, phong, khuVuc, trangThaiHoaDon);
            // Refreshed on every search so "All" tracks the current filter. For example, a search
            // returning 37 rows lets "All" later set the page size to 37.
            this.RowCount = dt.Rows.Count;
            GridChange.DataSource = dt;
            // The selection is cleared before the new data is bound. This keeps edit and delete
            // from acting on a row picked in an earlier result set.
            GridChange.Selection.CancelSelection();
            GridChange.DataBind();
        }


        /// <summary>
        /// Opens the dialog in edit mode for the first selected bill. It loads the bill's full row
        /// by IdHD, fills the header fields, then fills the detail panel that matches the bill
        /// type. Anything that throws, such as a missing row, ends in an error message and the
        /// dialog stays closed.
        /// </summary>
        protected void lkbtEditShow_Click(object sender, EventArgs e)
        {
            try
            {
                if (GridChange.Selection.Count > 0)
                {
                    // Each entry is an object array in the order of the field names given, so
                    // index 1 is IdHD. The loop breaks after the first entry, so with several rows
                    // selected only the first is edited.
                    var values = GridChange.GetSelectedFieldValues(new String[] { "MaHD", "IdHD" });
                    int id = 0;
                    foreach (Object[] data in values)
                    {
                        id = int.Parse(data[1].ToString());
                        break;
                    }
                   DataTable dt = new StudentHostel.BusinessLogicLayer.HoaDonBLL().SelectInfoByIdHD(id);
                   // The type id is read before the header is filled because it picks the detail
                   // branch below. The header fields themselves are set from names, not ids.
                   int loai = int.Parse(dt.Rows[0]["IdLoaiHoaDon"].ToString());

                    txtMaHDDialog.Text = dt.Rows[0]["MaHD"].ToString();
                    cbbCBQLDialog.Text = dt.Rows[0]["HoTenCBQL"].ToString();
                    txtIdHD.Text = dt.Rows[0]["IdHD"].ToString();
                    // Combos are set by display name. An empty name falls back to the same text
                    // lkbtAddNew_Click uses for an unselected combo.
                    cbbLoaiHoaDonDialog.Text = !dt.Rows[0]["TenLoaiHoaDon"].ToString().Equals("") ? dt.Rows[0]["TenLoaiHoaDon"].ToString() : "-- Xin lựa chọn --";
                    cbbLoaiBieuGiaHoaDonDialog.Text = !dt.Rows[0]["TenBG"].ToString().Equals("") ? dt.Rows[0]["TenBG"].ToString() : "-- Xin lựa chọn --";
                    cbbKhuVucDialog.Text = !dt.Rows[0]["TenKhuVuc"].ToString().Equals("") ? dt.Rows[0]["TenKhuVuc"].ToString() : "-- Xin lựa chọn --";
                    cbbPhongDialog.Text = !dt.Rows[0]["TenPhong"].ToString().Equals("") ? dt.Rows[0]["TenPhong"].ToString() : "-- Xin lựa chọn --";
                    // The unit label takes the form "price (unit)" from the tariff columns of the
                    // bill row.
                    lblDonViDialog.Text = dt.Rows[0]["SoTen"].ToString() + " (" + dt.Rows[0]["DonVi"].ToString() + ")";
                    // Each date goes through Common.SetValueDateTime as a string taken from the
                    // row, so the conversion rules for empty or null columns live in that helper.
                    Common.SetValueDateTime(dateNgayBatDauDialog, dt.Rows[0]["TgBatDau"].ToString());
                    Common.SetValueDateTime(dateNgayKetThucDialog, dt.Rows[0]["TgKetThuc"].ToString());
                    Common.SetValueDateTime(dateNgayTaoHoaDonDialog, dt.Rows[0]["NgayLapBieu"].ToString());
                    Common.SetValueDateTime(dateNgayThuTienDialog, dt.Rows[0]["NgayThu"].ToString());
                    txtGhiChuDialog.Text = dt.Rows[0]["GhiChu"].ToString();
                
                    int trangThai = int.Parse(dt.Rows[0]["TrangThai"].ToString());
                    // The stored status number is used directly as an item index. The status items
                    // in the markup must stay ordered so that item n means status n; for example
                    // status 2 selects the third item.
                    cbbTrangThaiHoaDonDialog.SelectedIndex = trangThai;
                    if (loai==3)
                    {
                        pnlHDNoiTruDialog.Visible=true;
                        pnlHDSinhHoatDialog.Visible=false;
                        DataTable hdktx = new StudentHostel.BusinessLogicLayer.HDNoiTruBLL().SelectListByIdHD(id);
                        // If the bill has no detail row, the boxes keep whatever text they already
                        // had.
                        if (hdktx != null && hdktx.Rows.Count > 0)
                        {
                            txtSoLuongThucTeDialog.Text = hdktx.Rows[0]["SoLuongThucTe"].ToString();
                            txtSoLuongToiDaDialog.Text = hdktx.Rows[0]["SoLuongToiDa"].ToString();
                        }

                    }
                    else if (loai == 1 || loai == 2)
                    {
                        pnlHDNoiTruDialog.Visible = false;
                        pnlHDSinhHoatDialog.Visible = true;
                        DataTable hdsinhhoat = new StudentHostel.BusinessLogicLayer.HDSINHHOATBLL().SelectListByIdHD(id);
                        if (hdsinhhoat != null && hdsinhhoat.Rows.Count > 0)
                        {
                            txtChiSoTruocDialog.Text = hdsinhhoat.Rows[0]["ChiSoTruoc"].ToString();
                            txtChiSoSauDialog.Text = hdsinhhoat.Rows[0]["ChiSoSau"].ToString();
                            txtHieuSoDialog.Text = hdsinhhoat.Rows[0]["HieuChiSo"].ToString();
                        }
                    }
                    else
                    {
                        // An unknown type hides both panels and returns before the dialog opens,
                        // so no edit can start for that bill.
                        pnlHDNoiTruDialog.Visible = false;
                        pnlHDSinhHoatDialog.Visible = false;
                        MessageBox.Show("[KTX] - Loại hóa đơn này chưa được xây dựng, Vui lòng kiểm tra lại");
                        return;
                    }

                    // Area, room, tariff, type and all detail inputs are locked in edit mode.
                    // bntEditSaveDialog_Click keeps the stored SoTien rather than recomputing it,
                    // and these locks keep the inputs in line with that amount.
                    cbbKhuVucDialog.Enabled = false;
                    cbbPhongDialog.Enabled = false;
                    cbbLoaiBieuGiaHoaDonDialog.Enabled = false;
                    cbbLoaiHoaDonDialog.Enabled = false;
                    txtSoLuongThucTeDialog.Enabled = false;
                    txtSoLuongToiDaDialog.Enabled = false;
                    txtChiSoSauDialog.Enabled = false;
                    txtChiSoTruocDialog.Enabled = false;
                    txtHieuSoDialog.Enabled = false;
                    bntEditSaveDialog.Visible = true;
                    bntNewSaveDialog.Visible = false;
                    // Only the edit button stays visible, so the save goes to
                    // bntEditSaveDialog_Click, which reads the id from txtIdHD.
                    txtIdHD.Visible = false;

                    // Status 1 locks the remaining header fields and hides the save button,
                    // leaving the dialog read-only; any other status unlocks them again.
                    cbbTrangThaiHoaDonDialog.Enabled = trangThai != 1;
                    txtMaHDDialog.Enabled = trangThai != 1;
                    cbbCBQLDialog.Enabled = trangThai != 1;
                    dateNgayBatDauDialog.Enabled = trangThai != 1;
                    dateNgayKetThucDialog.Enabled = trangThai != 1;
                    bntEditSaveDialog.Visible = trangThai != 1;

                    // ShowOnPageLoad opens the popup when this postback's response renders. Cancel
                    // and a successful save set it back to false.
                    dialogForm.HeaderText = "Cập nhập thông tin hóa đơn";
                    dialogForm.ShowOnPageLoad = true;
                }
                else
                {
                    MessageBox.Show("[KTX] - Bạn chưa chọn dòng dữ liệu nào để thao tác");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("[Error] : " + ex.Message);
            }

        }

        /// <summary>
        /// Puts the dialog into create mode. It unlocks every field that the edit mode locks,
        /// clears the header fields and hides both detail panels until a bill type is chosen. Only
        /// the create button stays visible.
        /// </summary>
        protected void lkbtAddNew_Click(object sender, EventArgs e)
        {
            cbbTrangThaiHoaDonDialog.Enabled = true;
            txtMaHDDialog.Enabled = true;
            cbbCBQLDialog.Enabled = true;
            dateNgayBatDauDialog.Enabled = true;
            dateNgayKetThucDialog.Enabled = true;
            bntNewSaveDialog.Visible = true;
            txtMaHDDialog.Text = "";
            // Combos are reset by text, not by SelectedIndex, using the same text that
            // lkbtEditShow_Click shows for an empty name.
            cbbCBQLDialog.Text = "-- Xin lựa chọn --";
            txtIdHD.Text = "";
            cbbLoaiHoaDonDialog.Text = "-- Xin lựa chọn --";
            cbbLoaiBieuGiaHoaDonDialog.Text = "-- Xin lựa chọn --";
            cbbKhuVucDialog.Text = "-- Xin lựa chọn --";
            cbbPhongDialog.Text = "-- Xin lựa chọn --";
            lblDonViDialog.Text = "";
            dateNgayBatDauDialog.Text = "";
            dateNgayKetThucDialog.Text = "";
            dateNgayTaoHoaDonDialog.Text = "";
            dateNgayThuTienDialog.Text = "";
            txtGhiChuDialog.Text = "";


            cbbKhuVucDialog.Enabled = true;
            cbbPhongDialog.Enabled = true;
            cbbLoaiBieuGiaHoaDonDialog.Enabled = true;
            cbbLoaiHoaDonDialog.Enabled = true;
            txtSoLuongThucTeDialog.Enabled = true;
            txtSoLuongToiDaDialog.Enabled = true;
            txtChiSoSauDialog.Enabled = true;
            txtChiSoTruocDialog.Enabled = true;
            // The difference box stays locked even in create mode. txtChiSoSauDialog_TextChanged
            // fills it from the two readings.
            txtHieuSoDialog.Enabled = false;
            pnlHDNoiTruDialog.Visible=false;
            pnlHDSinhHoatDialog.Visible=false;
            // A new bill shows only the create button.
            bntEditSaveDialog.Visible = false;
            dialogForm.HeaderText = "Thêm mới hóa đơn";


            txtIdHD.Visible = false;
            dialogForm.ShowOnPageLoad = true;
        }




        /// <summary>
        /// Runs a search with the current filters. OnSearch also clears the grid selection.
        /// </summary>
        protected void bntSearch_Click(object sender, EventArgs e)
        {
            OnSearch();


        }

        /// <summary>
        /// The grid's data source is not kept between requests, so a page change rebinds through
        /// OnSearch with the current filters before the grid shows the new page.
        /// </summary>
        protected void GridChange_PageIndexChanged(object sender, EventArgs e)
        {
            OnSearch();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            String value = ddlPageSize.SelectedValue;
            if (value.Equals("All"))
            {
                // "All" sizes the page to the row count of the last load or search held in
                // RowCount; a page holds at least one row, even after an empty search.
                GridChange.SettingsPager.PageSize = Math.Max(RowCount, 1);
            }
            else
            {
                // Any other choice must be a numeric string; for example "20" gives 20 rows per
                // page.
                GridChange.SettingsPager.PageSize = int.Parse(value);
            }
            // The rebind also refreshes RowCount. If the new result differs from the previous one,
            // a later "All" uses the new count.
            OnSearch();

        }
        /// <summary>
        /// Buttopn save mới
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void bntNewSaveDialog_Click(object sender, EventArgs e)
        {
            try
            {
                // The code typed in the dialog is checked against existing bills first, because
                // the insert below later looks up the new row's IdHD by this same code.
                String maHD = txtMaHDDialog.Text;
                DataTable dt = new StudentHostel.BusinessLogicLayer.HoaDonBLL().SelectByMaHD(maHD);
                if (dt != null && dt.Rows.Count > 0)
                {
                    MessageBox.Show("[KTX] - Mã hóa đơn này đã được sử dụng với một hóa đơn khác");
                    return;
                }

                // Every dialog combo must hold a numeric value. A combo left empty makes int.Parse
                // throw, and the catch shows the error.
                int cbql = int.Parse(cbbCBQLDialog.Value.ToString());
                int loaiHoaDon = int.Parse(cbbLoaiHoaDonDialog.Value.ToString());
                int loaiBieuGiaHoaDon = int.Parse(cbbLoaiBieuGiaHoaDonDialog.Value.ToString());
                int trangThaiHoaDon = int.Parse(cbbTrangThaiHoaDonDialog.Value.ToString());
                int phong = int.Parse(cbbPhongDialog.Value.ToString());
                DateTime ngayBD = dateNgayBatDauDialog.Date;
                DateTime ngayKT = dateNgayKetThucDialog.Date;
                // This value is replaced by DateTime.Now before the insert, and the payment date
                // is replaced at the status check, so the dialog's entries for those two dates do
                // not reach the database.
                DateTime ngayTaoHoaDon = dateNgayTaoHoaDonDialog.Date;
                DateTime? ngayThuTien = dateNgayThuTienDialog.Date;
                String ghiChu = txtGhiChuDialog.Text;
             
                /// Tính số tiền cho từng loại hóa đơn
                DataTable dtBieuGia = new StudentHostel.BusinessLogicLayer.BieuGiaHoaDonBLL().SelectOnlyByIdBGHD(loaiBieuGiaHoaDon);
                // SoTen from this tariff row is the unit price for both amount formulas, so a
                // missing row stops the save before anything is written.
                if (dtBieuGia == null || dtBieuGia.Rows.Count <= 0)
                {
                    MessageBox.Show("Có lỗi xảy ra vui lòng, thử lại sau hoặc liên hệ với bộ phận quản trị hệ thống.");
                    return;
                }

                // Hóa đơn nội trú
                double soTienBieuGiaHoaDon = 0;
                int soLuongThucTe = 0;
                int soLuongToiDa  = 0;

                // Hóa đơn sinh hoạt
                double chiSoTruoc = 0;
                double chiSoSau = 0;
                double hieuSo = 0;
                

                // For type 3 the amount is SoLuongToiDa times SoTen; SoLuongThucTe is stored but
                // does not enter the sum. For example, 8 × 150000 gives 1200000.
                if (loaiHoaDon == 3)
                {
                    soLuongThucTe = int.Parse(txtSoLuongThucTeDialog.Value.ToString());
                    soLuongToiDa = int.Parse(txtSoLuongToiDaDialog.Value.ToString());
                    soTienBieuGiaHoaDon = soLuongToiDa * double.Parse(dtBieuGia.Rows[0]["SoTen"].ToString());
                }
                else if (loaiHoaDon == 2 || loaiHoaDon == 1)
                {
                    // For types 1 and 2 the readings are parsed as ints and then widened to
                    // double. The amount is the difference times SoTen; for example readings 120
                    // and 150 with SoTen 3000 give 30 × 3000 = 90000.
                    chiSoTruoc = int.Parse(txtChiSoTruocDialog.Value.ToString());
                    chiSoSau = int.Parse(txtChiSoSauDialog.Value.ToString());
                    hieuSo = chiSoSau - chiSoTruoc;
                    soTienBieuGiaHoaDon = hieuSo * double.Parse(dtBieuGia.Rows[0]["SoTen"].ToString());
                }

                if (trangThaiHoaDon == 1) // Thanh toán luôn -> Set ngày thu tiền
                {
                    // For any other type the amount stays 0 and no detail row is written. Only
                    // status 1 sets a payment date; every other status stores null.
                    ngayThuTien = DateTime.Now;
                }
                else
                {
                    ngayThuTien = null;
                }

                ngayTaoHoaDon = DateTime.Now;
                // If Insert returns false nothing is shown and the dialog stays open with its
                // entries.
                if (new StudentHostel.BusinessLogicLayer.HoaDonBLL().Insert(maHD, cbql, phong, soTienBieuGiaHoaDon, ngayTaoHoaDon, ngayThuTien, ngayKT, ngayBD, ghiChu, false, loaiBieuGiaHoaDon, trangThaiHoaDon))
                {
                    // Thêm mới thành công thì kiểm tra loại rồi thêm mới 
                    dt = new StudentHostel.BusinessLogicLayer.HoaDonBLL().SelectByMaHD(maHD);
                    int IdHD = int.Parse(dt.Rows[0]["IdHD"].ToString());
                    if (loaiHoaDon == 3)// Hóa đơn nội trú
                    {
                        // Type 3 detail rows are written here through HDNoiTruDAL directly; the
                        // type 1/2 branch goes through HDSINHHOATBLL. Neither return value is
                        // checked, so the success message shows either way.
                        new StudentHostel.DataObjectLayer.HDNoiTruDAL().Insert(IdHD, soLuongThucTe, soLuongToiDa);
                    }
                    else if (loaiHoaDon == 2 || loaiHoaDon == 1) /// Hóa đơn sinh hoạt
                    {
                        new StudentHostel.BusinessLogicLayer.HDSINHHOATBLL().Insert(chiSoTruoc, chiSoSau, hieuSo, IdHD);
                    }


                    // The dialog closes and the grid refreshes before the message is queued. The
                    // refresh is what makes the new bill appear under the current filters.
                    dialogForm.ShowOnPageLoad = false;
                    OnSearch();
                    MessageBox.Show("Đã thêm hóa đơn thành công!");
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show("[Error] : " + ex.Message);
            }

          

        }

        /// <summary>
        /// Saves an edited bill. The id comes from the hidden txtIdHD filled by lkbtEditShow_Click.
        /// The header is rewritten with the stored SoTien, and the detail row, if one exists, is
        /// updated from the (locked) detail boxes.
        /// </summary>
        protected void bntEditSaveDialog_Click(object sender, EventArgs e)
        {
            try
            {
                int idHD = int.Parse(txtIdHD.Text.Trim());
                DataTable dt = new StudentHostel.BusinessLogicLayer.HoaDonBLL().SelectInfoByIdHD(idHD);
                // A row that is missing by id stops the save with a message. The stored row is
                // then used both for the code comparison and for the amount.
                if (dt != null && dt.Rows.Count <= 0)
                {
                    MessageBox.Show("[KTX] - Hóa đơn này không còn tồn tại");
                    return;
                }

                // The stored code, against which the typed code is checked for clashes.
                String maHD = dt.Rows[0]["MaHD"].ToString();

                DataTable dtCheckMaHD = new StudentHostel.BusinessLogicLayer.HoaDonBLL().SelectByMaHD(txtMaHDDialog.Text);
                // The typed code counts as a clash only if another bill holds it and it differs
                // from this bill's stored code, so keeping the same code passes.
                if (dtCheckMaHD != null && dtCheckMaHD.Rows.Count > 0 && !txtMaHDDialog.Text.Equals(maHD))
                {
                    MessageBox.Show("[KTX] - Mã hóa đơn này đã được sử dụng với một hóa đơn khác");
                    return;
                }

                int cbql = int.Parse(cbbCBQLDialog.Value.ToString());
                int loaiHoaDon = int.Parse(cbbLoaiHoaDonDialog.Value.ToString());
                int loaiBieuGiaHoaDon = int.Parse(cbbLoaiBieuGiaHoaDonDialog.Value.ToString());
                int trangThaiHoaDon = int.Parse(cbbTrangThaiHoaDonDialog.Value.ToString());
                int phong = int.Parse(cbbPhongDialog.Value.ToString());
                DateTime ngayBD = dateNgayBatDauDialog.Date;
                DateTime ngayKT = dateNgayKetThucDialog.Date;
                DateTime ngayTaoHoaDon = dateNgayTaoHoaDonDialog.Date;
                // Unlike the create path, all four dialog dates, including payment and creation
                // dates, are written as entered.
                DateTime ngayThuTien = dateNgayThuTienDialog.Date;
                String ghiChu = txtGhiChuDialog.Text;

                // The amount is carried over from the stored row, not recomputed from the tariff
                // or readings.
                double soTien = double.Parse(dt.Rows[0]["SoTien"].ToString());

                if (new StudentHostel.BusinessLogicLayer.HoaDonBLL().UpdateOnlyByIdHD(txtMaHDDialog.Text, cbql, phong, soTien, ngayTaoHoaDon, ngayThuTien, ngayKT, ngayBD, ghiChu, false, loaiBieuGiaHoaDon, idHD, trangThaiHoaDon))
                {
                    // Đã lưu hóa đơn thành công 
                    // Cập nhập tiếp thông tin theo các loại hóa đơn ! 
                    if (loaiHoaDon == 3)
                    {
                        int soLuongThucTe = int.Parse(txtSoLuongThucTeDialog.Value.ToString());
                        int soLuongToiDa  = int.Parse(txtSoLuongToiDaDialog.Value.ToString());
                        // The update needs the detail row's own key (IdHDNoiTru or IdHDSH), so the
                        // row is looked up first. If none exists, no detail row is created.
                        dt = new StudentHostel.DataObjectLayer.HDNoiTruDAL().SelectListByIdHD(idHD);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            new StudentHostel.DataObjectLayer.HDNoiTruDAL().UpdateOnlyByIdHDNoiTru(idHD, soLuongThucTe, soLuongToiDa, int.Parse(dt.Rows[0]["IdHDNoiTru"].ToString()));
                        }
                    }
                    else if (loaiHoaDon == 2 || loaiHoaDon == 1)
                    {
                        // The difference is recomputed on the server from the two readings rather
                        // than taken from txtHieuSoDialog.
                        double chiSoTruoc = int.Parse(txtChiSoTruocDialog.Value.ToString());
                        double chiSoSau = int.Parse(txtChiSoSauDialog.Value.ToString());
                        double hieuSo = chiSoSau - chiSoTruoc;
                        dt = new StudentHostel.BusinessLogicLayer.HDSINHHOATBLL().SelectListByIdHD(idHD);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            new StudentHostel.BusinessLogicLayer.HDSINHHOATBLL().UpdateOnlyByIdHDSH(chiSoTruoc, chiSoSau, hieuSo, idHD, int.Parse(dt.Rows[0]["IdHDSH"].ToString()));
                        }
                    }


                    MessageBox.Show("Đã thêm hóa đơn thành công!");
                    dialogForm.ShowOnPageLoad = false;
                    OnSearch();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("[Error] - " + ex.Message);
            }



            // These run after the try/catch on every outcome, so the create button stays hidden
            // while the dialog remains in edit mode after a failed save.
            bntNewSaveDialog.Visible = false;
            txtIdHD.Visible = false;

        }

        protected void bntCancel_Click(object sender, EventArgs e)
        {
            // Only closes the popup; the dialog's entries remain until the next add or edit click
            // resets them.
            dialogForm.ShowOnPageLoad = false;
        }

        /// <summary>
        /// Deletes the first selected bill after confirming it still exists. On success the grid
        /// refreshes with the current filters.
        /// </summary>
        protected void lbtDeletes_Click(object sender, EventArgs e)
        {
            if (GridChange.Selection.Count > 0)
            {
                var values = GridChange.GetSelectedFieldValues(new String[] { "MaHD", "IdHD" });
                int id = 0;
                foreach (Object[] data in values)
                {
                    id = int.Parse(data[1].ToString());
                    break;
                }
                // id stays 0 when no selected values came back, and in that case nothing happens
                // and no message is shown.
                if (id > 0)
                {
                    DataTable dt = new StudentHostel.BusinessLogicLayer.HoaDonBLL().SelectInfoByIdHD(id);
                    if (dt.Rows.Count <= 0)
                    {
                        MessageBox.Show("[KTX] - Hóa đơn này không còn tồn tại");
                    }
                    else
                    {
                        // A false return gets its own message, separate from the "no longer
                        // exists" case above.
                        if (new StudentHostel.BusinessLogicLayer.HoaDonBLL().DeleteOnlyByIdHD(id))
                        {
                            OnSearch();
                            MessageBox.Show("[KTX] - Đã xóa dữ liệu thành công");
                        }
                        else
                        {
                            // Có ràng buộc khóa 
                            MessageBox.Show("[KTX] - Không thể xóa dữ liệu được, vui lòng quay lại sau");
                        }
                    }
                }

            }
            else
            {
                MessageBox.Show("[KTX] - Bạn chưa chọn dòng dữ liệu nào để thao tác");
            }
        }

        /// <summary>
        /// Syncs the area combo to the chosen room. It looks up the room's IdKhuVuc and selects the
        /// area item with an equal value compared as strings. The loop does not break, so the last
        /// match wins, and no match leaves the area unchanged.
        /// </summary>
        protected void cbbPhongSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nếu tìm theo phòng -> Tự động chọn khu vực 
            if (cbbPhongSearch.SelectedIndex == 0)
            {
                cbbKhuVucSearch.SelectedIndex = 0;
            }
            else
            {
                DataTable dt = new StudentHostel.BusinessLogicLayer.PHONGBLL().SelectOnlyByIdPhong(int.Parse(cbbPhongSearch.Value.ToString()));
                if (dt.Rows.Count > 0)
                {
                    int end = cbbKhuVucSearch.Items.Count;
                    for (int i = 0; i < end; ++i)
                    {
                        if (cbbKhuVucSearch.Items[i].Value.ToString().Equals(dt.Rows[0]["IdKhuVuc"].ToString()))
                        {
                            cbbKhuVucSearch.SelectedIndex = i;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Narrows the search room list to the chosen area, or restores every room when the first
        /// item is selected. Either way the list is rebound and the room is reset to the first
        /// item.
        /// </summary>
        protected void cbbKhuVucSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable dt = null;
            if (cbbKhuVucSearch.SelectedIndex > 0)
            {
                dt = new StudentHostel.BusinessLogicLayer.PHONGBLL().SelectListByIdKhuVuc(int.Parse(cbbKhuVucSearch.Value.ToString()));
                dt = Common.DataTableAddRowChoose("IdPhong", "TenPhong", "IdPhong ASC", dt);
                cbbPhongSearch.DataSource = dt; // Datasource
                cbbPhongSearch.ValueField = "IdPhong";
                cbbPhongSearch.TextField = "TenPhong";
                cbbPhongSearch.SelectedIndex = 0;
                cbbPhongSearch.DataBind();
            }
            else
            {
                dt = new StudentHostel.BusinessLogicLayer.PHONGBLL().SelectAll();
                dt = Common.DataTableAddRowChoose("IdPhong", "TenPhong", "IdPhong ASC", dt);
                cbbPhongSearch.DataSource = dt; // Datasource
                cbbPhongSearch.ValueField = "IdPhong";
                cbbPhongSearch.TextField = "TenPhong";
                cbbPhongSearch.SelectedIndex = 0;
                cbbPhongSearch.DataBind();
            }
        }

        /// <summary>
        /// Same rebinding as the search version, but for the dialog's room combo. Changing the area
        /// always clears the chosen room.
        /// </summary>
        protected void cbbKhuVucDialog_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable dt = null;
            if (cbbKhuVucDialog.SelectedIndex > 0)
            {
                dt = new StudentHostel.BusinessLogicLayer.PHONGBLL().SelectListByIdKhuVuc(int.Parse(cbbKhuVucDialog.Value.ToString()));
                dt = Common.DataTableAddRowChoose("IdPhong", "TenPhong", "IdPhong ASC", dt);
                cbbPhongDialog.DataSource = dt; // Datasource
                cbbPhongDialog.ValueField = "IdPhong";
                cbbPhongDialog.TextField = "TenPhong";
                cbbPhongDialog.SelectedIndex = 0;
                cbbPhongDialog.DataBind();
            }
            else
            {
                dt = new StudentHostel.BusinessLogicLayer.PHONGBLL().SelectAll();
                dt = Common.DataTableAddRowChoose("IdPhong", "TenPhong", "IdPhong ASC", dt);
                cbbPhongDialog.DataSource = dt; // Datasource
                cbbPhongDialog.ValueField = "IdPhong";
                cbbPhongDialog.TextField = "TenPhong";
                cbbPhongDialog.SelectedIndex = 0;
                cbbPhongDialog.DataBind();
            }
        }

        /// <summary>
        /// Besides syncing the area, this fills the type 3 fields from the room. The first item
        /// clears the counts and the tariff; otherwise the area is matched as in the search
        /// version.
        /// </summary>
        protected void cbbPhongDialog_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nếu tìm theo phòng -> Tự động chọn khu vực 
            if (cbbPhongDialog.SelectedIndex == 0)
            {
                cbbKhuVucDialog.SelectedIndex = 0;
                txtSoLuongThucTeDialog.Text = "";
                txtSoLuongToiDaDialog.Text = "";
                cbbLoaiBieuGiaHoaDonDialog.SelectedIndex = 0;
            }
            else
            {
                DataTable dt = new StudentHostel.BusinessLogicLayer.PHONGBLL().SelectOnlyByIdPhong(int.Parse(cbbPhongDialog.Value.ToString()));
                if (dt.Rows.Count > 0)
                {
                    int end = cbbKhuVucDialog.Items.Count;
                    for (int i = 0; i < end; ++i)
                    {
                        if (cbbKhuVucDialog.Items[i].Value.ToString().Equals(dt.Rows[0]["IdKhuVuc"].ToString()))
                        {
                            cbbKhuVucDialog.SelectedIndex = i;
                        }
                    }
                }
                   
                // Only when type 3 is selected, the room is looked up by its displayed name.
                // TongSV fills SoLuongThucTe and the room's own tariff is selected by its TenBG
                // text.
                if (cbbLoaiHoaDonDialog.Value.ToString().Equals("3")) // Hóa đơn nội trú
                {
                    DataTable phong = new StudentHostel.BusinessLogicLayer.PHONGBLL().SelectInfoWhere(cbbPhongDialog.Text, "", 0, 0, 0);
                    if (phong != null && phong.Rows.Count > 0)
                    {
                        txtSoLuongThucTeDialog.Text = phong.Rows[0]["TongSV"].ToString();
                        txtSoLuongToiDaDialog.Text = phong.Rows[0]["SoLuongToiDa"].ToString();
                        cbbLoaiBieuGiaHoaDonDialog.Text= phong.Rows[0]["TenBG"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Reverse link of the tariff combo: picking a tariff selects the bill type that owns it,
        /// by matching IdLoaiHoaDon as strings. The first item resets the type.
        /// </summary>
        protected void cbbLoaiBieuGiaHoaDonSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbbLoaiBieuGiaHoaDonSearch.SelectedIndex == 0)
            {
                cbbLoaiHoaDonSearch.SelectedIndex = 0;
            }
            else
            {
                DataTable dt = new StudentHostel.BusinessLogicLayer.BieuGiaHoaDonBLL().SelectOnlyByIdBGHD(int.Parse(cbbLoaiBieuGiaHoaDonSearch.Value.ToString()));
                if (dt.Rows.Count > 0)
                {
                    int end = cbbLoaiHoaDonSearch.Items.Count;
                    for (int i = 0; i < end; ++i)
                    {
                        if (cbbLoaiHoaDonSearch.Items[i].Value.ToString().Equals(dt.Rows[0]["IdLoaiHoaDon"].ToString()))
                        {
                            cbbLoaiHoaDonSearch.SelectedIndex = i;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Narrows the search tariff list to the chosen bill type, or restores all tariffs on the
        /// first item. The tariff is always reset to the first item.
        /// </summary>
        protected void cbbLoaiHoaDonSearch_SelectedIndexChanged(object sender, EventArgs e)
        {

            DataTable dt = null;
            if (cbbLoaiHoaDonSearch.SelectedIndex > 0)
            {
                dt = new StudentHostel.BusinessLogicLayer.BieuGiaHoaDonBLL().SelectListByIdLoaiBieuGia(int.Parse(cbbLoaiHoaDonSearch.Value.ToString()));
                dt = Common.DataTableAddRowChoose("IdBGHD", "TenBG", "IdBGHD ASC", dt);
                cbbLoaiBieuGiaHoaDonSearch.DataSource = dt; // Datasource
                cbbLoaiBieuGiaHoaDonSearch.ValueField = "IdBGHD";
                cbbLoaiBieuGiaHoaDonSearch.TextField = "TenBG";
                cbbLoaiBieuGiaHoaDonSearch.SelectedIndex = 0;
                cbbLoaiBieuGiaHoaDonSearch.DataBind();
            }
            else
            {
                dt = new StudentHostel.BusinessLogicLayer.BieuGiaHoaDonBLL().SelectAll();
                dt = Common.DataTableAddRowChoose("IdBGHD", "TenBG", "IdBGHD ASC", dt);
                cbbLoaiBieuGiaHoaDonSearch.DataSource = dt; // Datasource
                cbbLoaiBieuGiaHoaDonSearch.ValueField = "IdBGHD";
                cbbLoaiBieuGiaHoaDonSearch.TextField = "TenBG";
                cbbLoaiBieuGiaHoaDonSearch.SelectedIndex = 0;
                cbbLoaiBieuGiaHoaDonSearch.DataBind();
            }
        }

        /// <summary>
        /// Rebinds the dialog tariff list for the chosen type, then shows the panel for that type.
        /// For type 3 it also fills counts and tariff from the currently displayed room.
        /// </summary>
        protected void cbbLoaiHoaDonDialog_SelectedIndexChanged(object sender, EventArgs e)
        {

            DataTable dt = null;
            if (cbbLoaiHoaDonDialog.SelectedIndex > 0)
            {
                dt = new StudentHostel.BusinessLogicLayer.BieuGiaHoaDonBLL().SelectListByIdLoaiBieuGia(int.Parse(cbbLoaiHoaDonDialog.Value.ToString()));
                dt = Common.DataTableAddRowChoose("IdBGHD", "TenBG", "IdBGHD ASC", dt);
                cbbLoaiBieuGiaHoaDonDialog.DataSource = dt; // Datasource
                cbbLoaiBieuGiaHoaDonDialog.ValueField = "IdBGHD";
                cbbLoaiBieuGiaHoaDonDialog.TextField = "TenBG";
                cbbLoaiBieuGiaHoaDonDialog.SelectedIndex = 0;
                cbbLoaiBieuGiaHoaDonDialog.DataBind();
            }
            else
            {
                dt = new StudentHostel.BusinessLogicLayer.BieuGiaHoaDonBLL().SelectAll();
                dt = Common.DataTableAddRowChoose("IdBGHD", "TenBG", "IdBGHD ASC", dt);
                cbbLoaiBieuGiaHoaDonDialog.DataSource = dt; // Datasource
                cbbLoaiBieuGiaHoaDonDialog.ValueField = "IdBGHD";
                cbbLoaiBieuGiaHoaDonDialog.TextField = "TenBG";
                cbbLoaiBieuGiaHoaDonDialog.SelectedIndex = 0;
                cbbLoaiBieuGiaHoaDonDialog.DataBind();
            }

            // Chọn là loại hóa đơn nội trú thì tính ngay số tiền 
            if (cbbLoaiHoaDonDialog.Value.ToString().Equals("3"))
            {
                pnlHDNoiTruDialog.Visible = true;
                pnlHDSinhHoatDialog.Visible = false;

                // Setting the tariff by text after the rebind replaces the first-item selection
                // made just above, but only when the room lookup returns a row.
                DataTable phong = new StudentHostel.BusinessLogicLayer.PHONGBLL().SelectInfoWhere(cbbPhongDialog.Text, "", 0, 0, 0);
                if (phong != null && phong.Rows.Count > 0)
                {
                    txtSoLuongThucTeDialog.Text = phong.Rows[0]["TongSV"].ToString();
                    txtSoLuongToiDaDialog.Text = phong.Rows[0]["SoLuongToiDa"].ToString();
                    cbbLoaiBieuGiaHoaDonDialog.Text = phong.Rows[0]["TenBG"].ToString();
                }

            }
            else if (cbbLoaiHoaDonDialog.Value.ToString().Equals("1") || cbbLoaiHoaDonDialog.Value.ToString().Equals("2"))
            {
                pnlHDNoiTruDialog.Visible = false;
                pnlHDSinhHoatDialog.Visible = true;
            }else
            {
                pnlHDNoiTruDialog.Visible = false;
                pnlHDSinhHoatDialog.Visible = false;
            }
        }

        /// <summary>
        /// Selects the bill type that owns the chosen tariff, then sets panel visibility from the
        /// resulting type. The panels therefore follow the type even when it changed only through
        /// this sync.
        /// </summary>
        protected void cbbLoaiBieuGiaHoaDonDialog_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbbLoaiBieuGiaHoaDonDialog.SelectedIndex == 0)
            {
                cbbLoaiHoaDonDialog.SelectedIndex = 0;
            }
            else
            {
                DataTable dt = new StudentHostel.BusinessLogicLayer.BieuGiaHoaDonBLL().SelectOnlyByIdBGHD(int.Parse(cbbLoaiBieuGiaHoaDonDialog.Value.ToString()));
                if (dt.Rows.Count > 0)
                {
                    int end = cbbLoaiHoaDonDialog.Items.Count;
                    for (int i = 0; i < end; ++i)
                    {
                        if (cbbLoaiHoaDonDialog.Items[i].Value.ToString().Equals(dt.Rows[0]["IdLoaiHoaDon"].ToString()))
                        {
                            cbbLoaiHoaDonDialog.SelectedIndex = i;
                        }
                    }
                }
            }

            // Chọn là loại hóa đơn nội trú thì hiện phần nội trú 
            if (cbbLoaiHoaDonDialog.SelectedItem.Value.ToString().Equals("3"))
            {
                pnlHDNoiTruDialog.Visible = true;
                pnlHDSinhHoatDialog.Visible = false;
            }
            else if (cbbLoaiHoaDonDialog.SelectedItem.Value.ToString().Equals("1") || cbbLoaiHoaDonDialog.SelectedItem.Value.ToString().Equals("2"))
            {
                pnlHDNoiTruDialog.Visible = false;
                pnlHDSinhHoatDialog.Visible = true;
            }
            else
            {
                pnlHDNoiTruDialog.Visible = false;
                pnlHDSinhHoatDialog.Visible = false;
            }
        }

        /// <summary>
        /// Any status past the first item shows the selected tariff's price and unit in the label,
        /// without the parentheses used when the edit dialog loads. The first item clears the
        /// label. The bill amount itself is not changed here.
        /// </summary>
        protected void cbbTrangThaiHoaDonDialog_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbbTrangThaiHoaDonDialog.SelectedIndex > 0)
            {
                /// Update số tiền hóa đơn
                DataTable dt = new StudentHostel.BusinessLogicLayer.BieuGiaHoaDonBLL().SelectOnlyByIdBGHD(int.Parse(cbbLoaiBieuGiaHoaDonDialog.Value.ToString()));
                if (dt != null && dt.Rows.Count > 0)
                {
                    lblDonViDialog.Text = dt.Rows[0]["SoTen"].ToString() + " " + dt.Rows[0]["DonVi"].ToString();
                }
            }
            else
            {
                lblDonViDialog.Text = "";
            }
        }

        /// <summary>
        /// Recomputes the difference when ChiSoSau changes. The &amp;&amp; chain stops at the first
        /// failed check of the Common helpers, so the later checks and the parse below run only
        /// after both boxes pass.
        /// </summary>
        protected void txtChiSoSauDialog_TextChanged(object sender, EventArgs e)
        {
            if (Common.CheckTextBox(txtChiSoTruocDialog, "chỉ số trước") && Common.CheckTextBox(txtChiSoSauDialog, "chỉ số sau")
                && Common.CheckNumberFormat(txtChiSoTruocDialog.Text, "chỉ số trước") && Common.CheckNumberFormat(txtChiSoSauDialog.Text, "chỉ số sau"))
            {
                // A before-reading greater than the after-reading only shows a message and leaves
                // the old difference in place. Equal readings give 0. For example, 120 and 150 set
                // the difference to 30.
                if (int.Parse(txtChiSoTruocDialog.Text) > int.Parse(txtChiSoSauDialog.Text))
                {
                    MessageBox.Show("Chỉ số trước phải nhỏ hơn chỉ số sau");
                }
                else
                    txtHieuSoDialog.Text = Convert.ToString(int.Parse(txtChiSoSauDialog.Text) - int.Parse(txtChiSoTruocDialog.Text));
            }
        }
    }
}
