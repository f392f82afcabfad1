<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManagementBills.aspx.cs" Inherits="studenthostel.View.Managements.ManagementBills" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxEditors" TagPrefix="dxe" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxGridView" TagPrefix="dxwgv" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxPopupControl" TagPrefix="dxpc" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxPanel" TagPrefix="dxp" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>[KTX] - Quản lý hóa đơn</title>
</head>
<body>
<form id="Form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server">
<ContentTemplate>
    <table>
        <tr>
            <td>Mã hóa đơn</td><td><dxe:ASPxTextBox ID="txtMaHDSearch" runat="server" /></td>
            <td>Cán bộ quản lý</td><td><dxe:ASPxComboBox ID="cbbCBQLSearch" runat="server" /></td>
            <td>Loại hóa đơn</td><td><dxe:ASPxComboBox ID="cbbLoaiHoaDonSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbbLoaiHoaDonSearch_SelectedIndexChanged" /></td>
            <td>Biểu giá</td><td><dxe:ASPxComboBox ID="cbbLoaiBieuGiaHoaDonSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbbLoaiBieuGiaHoaDonSearch_SelectedIndexChanged" /></td>
        </tr>
        <tr>
            <td>Trạng thái</td>
            <td>
                <dxe:ASPxComboBox ID="cbbTrangThaiHoaDonSearch" runat="server">
                    <asp:ListItem Value="-1" Text="-- Xin lựa chọn --" />
                    <asp:ListItem Value="0" Text="Chưa thanh toán" />
                    <asp:ListItem Value="1" Text="Đã thanh toán" />
                </dxe:ASPxComboBox>
            </td>
            <td>Ngày bắt đầu</td><td><dxe:ASPxDateEdit ID="dateNgayBatDauSearch" runat="server" /></td>
            <td>Ngày kết thúc</td><td><dxe:ASPxDateEdit ID="dateNgayKetThucSearch" runat="server" /></td>
            <td>Ngày lập hóa đơn</td><td><dxe:ASPxDateEdit ID="dateNgayTaoHoaDonSearch" runat="server" /></td>
        </tr>
        <tr>
            <td>Ngày thu tiền</td><td><dxe:ASPxDateEdit ID="dateNgayThuTienSearch" runat="server" /></td>
            <td>Khu vực</td><td><dxe:ASPxComboBox ID="cbbKhuVucSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbbKhuVucSearch_SelectedIndexChanged" /></td>
            <td>Phòng</td><td><dxe:ASPxComboBox ID="cbbPhongSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbbPhongSearch_SelectedIndexChanged" /></td>
            <td colspan="2">
                <dxe:ASPxButton ID="bntSearch" runat="server" Text="Tìm kiếm" OnClick="bntSearch_Click" />
                <dxe:ASPxButton ID="bntExport" runat="server" Text="Xuất Excel" />
            </td>
        </tr>
    </table>
    <div>
        Số dòng
        <asp:DropDownList ID="ddlPageSize" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged">
            <asp:ListItem>10</asp:ListItem>
            <asp:ListItem>20</asp:ListItem>
            <asp:ListItem>50</asp:ListItem>
            <asp:ListItem>All</asp:ListItem>
        </asp:DropDownList>
        <asp:Image ID="Image1" runat="server" AlternateText="Thêm mới" />
        <asp:LinkButton ID="lkbtAddNew" runat="server" Text="Thêm mới" OnClick="lkbtAddNew_Click" />
        <asp:Image ID="ImageEdit" runat="server" AlternateText="Sửa" />
        <asp:LinkButton ID="lkbtEditShow" runat="server" Text="Sửa" OnClick="lkbtEditShow_Click" />
        <asp:Image ID="Image2" runat="server" AlternateText="Xóa" />
        <asp:LinkButton ID="lbtDeletes" runat="server" Text="Xóa" OnClick="lbtDeletes_Click" />
    </div>
    <dxwgv:ASPxGridView ID="GridChange" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        DataKeyNames="MaHD,IdHD" OnPageIndexChanged="GridChange_PageIndexChanged">
        <Columns>
            <asp:BoundField DataField="MaHD" HeaderText="Mã hóa đơn" />
            <asp:BoundField DataField="HoTenCBQL" HeaderText="Cán bộ quản lý" />
            <asp:BoundField DataField="TenPhong" HeaderText="Phòng" />
            <asp:BoundField DataField="TenKhuVuc" HeaderText="Khu vực" />
            <asp:BoundField DataField="TenLoaiHoaDon" HeaderText="Loại hóa đơn" />
            <asp:BoundField DataField="TenBG" HeaderText="Biểu giá" />
            <asp:BoundField DataField="SoTien" HeaderText="Số tiền" />
            <asp:BoundField DataField="TgBatDau" HeaderText="Ngày bắt đầu" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="TgKetThuc" HeaderText="Ngày kết thúc" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="NgayLapBieu" HeaderText="Ngày lập" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="NgayThu" HeaderText="Ngày thu" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:TemplateField HeaderText="Trạng thái">
                <ItemTemplate><%# Eval("TrangThai").ToString() == "1" ? "Đã thanh toán" : "Chưa thanh toán" %></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="GhiChu" HeaderText="Ghi chú" />
        </Columns>
    </dxwgv:ASPxGridView>
    <dxpc:ASPxPopupControl ID="dialogForm" runat="server" HeaderText="Hóa đơn">
        <dxpc:PopupControlContentControl ID="PopupControlContentControl1" runat="server">
            <dxp:ASPxPanel ID="Panel1" runat="server">
                <dxp:PanelContent ID="PanelContent1" runat="server">
                    <table>
                        <tr>
                            <td>Mã hóa đơn</td><td><dxe:ASPxTextBox ID="txtMaHDDialog" runat="server" /></td>
                            <td>Cán bộ quản lý</td><td><dxe:ASPxComboBox ID="cbbCBQLDialog" runat="server" /><dxe:ASPxTextBox ID="txtIdHD" runat="server" /></td>
                        </tr>
                        <tr>
                            <td>Loại hóa đơn</td><td><dxe:ASPxComboBox ID="cbbLoaiHoaDonDialog" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbbLoaiHoaDonDialog_SelectedIndexChanged" /></td>
                            <td>Biểu giá</td><td><dxe:ASPxComboBox ID="cbbLoaiBieuGiaHoaDonDialog" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbbLoaiBieuGiaHoaDonDialog_SelectedIndexChanged" /></td>
                        </tr>
                        <tr>
                            <td>Trạng thái</td>
                            <td>
                                <dxe:ASPxComboBox ID="cbbTrangThaiHoaDonDialog" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbbTrangThaiHoaDonDialog_SelectedIndexChanged">
                                    <asp:ListItem Value="0" Text="Chưa thanh toán" />
                                    <asp:ListItem Value="1" Text="Đã thanh toán" />
                                </dxe:ASPxComboBox>
                            </td>
                            <td>Khu vực</td><td><dxe:ASPxComboBox ID="cbbKhuVucDialog" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbbKhuVucDialog_SelectedIndexChanged" /></td>
                        </tr>
                        <tr>
                            <td>Phòng</td><td><dxe:ASPxComboBox ID="cbbPhongDialog" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbbPhongDialog_SelectedIndexChanged" /></td>
                        </tr>
                    </table>
                    <dxp:ASPxPanel ID="pnlHDNoiTruDialog" runat="server" Visible="false">
                        Số lượng thực tế <dxe:ASPxTextBox ID="txtSoLuongThucTeDialog" runat="server" />
                        Số lượng tối đa <dxe:ASPxTextBox ID="txtSoLuongToiDaDialog" runat="server" />
                    </dxp:ASPxPanel>
                    <dxp:ASPxPanel ID="pnlHDSinhHoatDialog" runat="server" Visible="false">
                        Chỉ số trước <dxe:ASPxTextBox ID="txtChiSoTruocDialog" runat="server" />
                        Chỉ số sau <dxe:ASPxTextBox ID="txtChiSoSauDialog" runat="server" AutoPostBack="true" OnTextChanged="txtChiSoSauDialog_TextChanged" />
                        Hiệu số <dxe:ASPxTextBox ID="txtHieuSoDialog" runat="server" />
                    </dxp:ASPxPanel>
                    <table>
                        <tr><td>Đơn giá</td><td><dxe:ASPxLabel ID="lblDonViDialog" runat="server" /></td></tr>
                        <tr>
                            <td>Ngày bắt đầu</td><td><dxe:ASPxDateEdit ID="dateNgayBatDauDialog" runat="server" /></td>
                            <td>Ngày kết thúc</td><td><dxe:ASPxDateEdit ID="dateNgayKetThucDialog" runat="server" /></td>
                        </tr>
                        <tr>
                            <td>Ngày lập hóa đơn</td><td><dxe:ASPxDateEdit ID="dateNgayTaoHoaDonDialog" runat="server" /></td>
                            <td>Ngày thu tiền</td><td><dxe:ASPxDateEdit ID="dateNgayThuTienDialog" runat="server" /></td>
                        </tr>
                        <tr><td>Ghi chú</td><td colspan="3"><dxe:ASPxMemo ID="txtGhiChuDialog" runat="server" /></td></tr>
                    </table>
                    <dxe:ASPxButton ID="bntNewSaveDialog" runat="server" Text="Lưu" OnClick="bntNewSaveDialog_Click" />
                    <dxe:ASPxButton ID="bntEditSaveDialog" runat="server" Text="Cập nhật" OnClick="bntEditSaveDialog_Click" />
                    <dxe:ASPxButton ID="bntCancel" runat="server" Text="Đóng" OnClick="bntCancel_Click" />
                </dxp:PanelContent>
            </dxp:ASPxPanel>
        </dxpc:PopupControlContentControl>
    </dxpc:ASPxPopupControl>
</ContentTemplate>
</asp:UpdatePanel>
</form>
</body>
</html>
