/*
 * Drives the bills page the way a user would, one job per test, through a BillsPage helper that
 * opens the page, fills fields, ticks rows and posts events. Each test opens its own page and then
 * reads the resulting grid rows, combo options, alerts and markup. The two constants hold the
 * placeholder option that starts every combo and the alert shown when nothing is ticked; RuleTests
 * reuses both.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace StudentHostel.Tests
{
    /// <summary>
    /// One test a job of the bills page, run through the site as a user runs it.
    /// </summary>
    public class JobTests
    {
        public const String Choose = "-- Xin lựa chọn --";
        public const String NothingTicked = "[KTX] - Bạn chưa chọn dòng dữ liệu nào để thao tác";

        [Fact]
        public async Task OpenListsBillsWithNamesAndFillsCombos()
        {
            BillsPage page = await BillsPage.Open();
            // Row returns the cells of a bill's grid row, and GetRange(0, 7) compares only the
            // first seven: code, person, room, area, bill type, price plan and amount.
            Assert.Equal(new[] { "HD001", "Nguyễn Văn An", "A101", "Khu A", "Hóa đơn nội trú", "Nội trú phòng 8 người", "1200000" }, page.Row("HD001").GetRange(0, 7));
            Assert.Equal(new[] { Choose, "Khu A", "Khu B" }, page.Options("cbbKhuVucSearch"));
            Assert.Equal(Choose, page.Selected("cbbLoaiBieuGiaHoaDonDialog"));
            // With no bill type chosen, the plan combo holds the placeholder plus six plans, seven
            // entries in all.
            Assert.Equal(7, page.Options("cbbLoaiBieuGiaHoaDonDialog").Count);
        }

        [Fact]
        public async Task SearchByCode()
        {
            BillsPage page = await BillsPage.Open();
            // "HD01" occurs in HD010 but not in HD001, so the code filter keeps the first bill and
            // drops the second.
            page.Fields["txtMaHDSearch"] = "HD01";
            await page.Click("bntSearch");
            Assert.NotNull(page.Row("HD010"));
            Assert.Null(page.Row("HD001"));
        }

        [Fact]
        public async Task SecondPage()
        {
            BillsPage page = await BillsPage.Open();
            // The grid's paging event takes the argument "Page$2"; HD012 is expected there and
            // HD001 on the first page.
            await page.Post("GridChange", "Page$2");
            Assert.NotNull(page.Row("HD012"));
            Assert.Null(page.Row("HD001"));
        }

        [Fact]
        public async Task RoomPicksItsArea()
        {
            BillsPage page = await BillsPage.Open();
            // Choose awaits a postback, so picking room B201 is enough for the server to set the
            // area combo to Khu B.
            await page.Choose("cbbPhongSearch", "B201");
            Assert.Equal("Khu B", page.Selected("cbbKhuVucSearch"));
        }

        [Fact]
        public async Task AddLodgingBill()
        {
            BillsPage page = await BillsPage.Open();
            page.Fields["txtMaHDSearch"] = "HD100";
            await page.Post("lkbtAddNew");
            Assert.True(page.DialogShown);
            page.Fields["txtMaHDDialog"] = "HD100";
            // Set is not awaited; the person takes effect with the later save rather than through
            // a postback of its own.
            page.Set("cbbCBQLDialog", "Trần Thị Bình");
            await page.Choose("cbbLoaiHoaDonDialog", "Hóa đơn nội trú");
            await page.Choose("cbbPhongDialog", "A102");
            await page.Click("bntNewSaveDialog");
            Assert.Contains("Đã thêm hóa đơn thành công!", page.Alerts);
            // Room A102 with a lodging bill gives the four-bed plan and an amount of 1000000,
            // against 1200000 for the eight-bed plan of HD001.
            Assert.Equal(new[] { "HD100", "Trần Thị Bình", "A102", "Khu A", "Hóa đơn nội trú", "Nội trú phòng 4 người", "1000000" }, page.Row("HD100").GetRange(0, 7));
            page.Tick("HD100");
            await page.Post("lkbtEditShow");
            // The edit dialog for the new bill reports 3 actual occupants against a maximum of 4
            // for room A102.
            Assert.Equal("3", page.Value("txtSoLuongThucTeDialog"));
            Assert.Equal("4", page.Value("txtSoLuongToiDaDialog"));
        }

        [Fact]
        public async Task DialogTypeNarrowsPlansAndStatusShowsPrice()
        {
            BillsPage page = await BillsPage.Open();
            await page.Post("lkbtAddNew");
            await page.Choose("cbbLoaiHoaDonDialog", "Hóa đơn nước");
            Assert.Equal(new[] { Choose, "Nước sinh hoạt", "Nước bậc cao" }, page.Options("cbbLoaiBieuGiaHoaDonDialog"));
            // Html is searched for field ids, so a water bill must render the previous-reading box
            // and must leave out the maximum-occupancy box.
            Assert.Contains("txtChiSoTruocDialog", page.Html);
            Assert.DoesNotContain("txtSoLuongToiDaDialog", page.Html);
            await page.Choose("cbbLoaiBieuGiaHoaDonDialog", "Nước bậc cao");
            await page.Choose("cbbTrangThaiHoaDonDialog", "Đã thanh toán");
            // Choosing both the plan and the paid status must show the unit label as "10000 m3".
            Assert.Contains("<span id=\"lblDonViDialog\">10000 m3</span>", page.Html);
        }

        [Fact]
        public async Task MeterDifference()
        {
            BillsPage page = await BillsPage.Open();
            await page.Post("lkbtAddNew");
            await page.Choose("cbbLoaiHoaDonDialog", "Hóa đơn điện");
            page.Fields["txtChiSoTruocDialog"] = "1180";
            page.Fields["txtChiSoSauDialog"] = "1250";
            // Posting the after-reading field triggers the difference: 1250 - 1180 = 70.
            await page.Post("txtChiSoSauDialog");
            Assert.Equal("70", page.Value("txtHieuSoDialog"));
        }

        [Fact]
        public async Task EditChangesCodeAndKeepsAmount()
        {
            BillsPage page = await BillsPage.Open();
            page.Tick("HD006");
            await page.Post("lkbtEditShow");
            Assert.True(page.DialogShown);
            Assert.Equal("HD006", page.Value("txtMaHDDialog"));
            Assert.Equal("Hóa đơn nước", page.Selected("cbbLoaiHoaDonDialog"));
            // In edit mode the bill type is shown but disabled.
            Assert.True(page.Disabled("cbbLoaiHoaDonDialog"));
            // HD006 holds readings 120 and 130, and the dialog shows their difference, 10.
            Assert.Equal(new[] { "120", "130", "10" }, new[] { page.Value("txtChiSoTruocDialog"), page.Value("txtChiSoSauDialog"), page.Value("txtHieuSoDialog") });
            page.Fields["txtMaHDDialog"] = "HD006B";
            await page.Click("bntEditSaveDialog");
            Assert.False(page.DialogShown);
            Assert.Null(page.Row("HD006"));
            // Cell 6 is the amount; after only the code changes, it stays at 100000.
            Assert.Equal("100000", page.Row("HD006B")[6]);
        }

        [Fact]
        public async Task DeleteTickedBill()
        {
            BillsPage page = await BillsPage.Open();
            page.Tick("HD003");
            await page.Post("lbtDeletes");
            Assert.Contains("[KTX] - Đã xóa dữ liệu thành công", page.Alerts);
            Assert.Null(page.Row("HD003"));
        }

        [Fact]
        public async Task CloseDialog()
        {
            BillsPage page = await BillsPage.Open();
            await page.Post("lkbtAddNew");
            await page.Click("bntCancel");
            Assert.False(page.DialogShown);
        }
    }
}
