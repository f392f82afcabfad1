/*
 * Checks the rules behind the jobs: combined and empty searches, page size, combo cascades in the
 * search bar and the dialog, the amount and date worked out on saving, refusal of a used code,
 * reading-difference messages, the paid-bill lock, and the alert when no row is ticked. Like
 * JobTests, each test opens a fresh page and reads the grid, combos, alerts and markup.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace StudentHostel.Tests
{
    /// <summary>
    /// The rules, branches and messages the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        private const String Choose = JobTests.Choose;

        [Fact]
        public async Task SearchBySeveralFiltersAtOnceAndTheEmptySearch()
        {
            BillsPage page = await BillsPage.Open();
            // Five filters are combined: code, type, status, area and start date, and only a row
            // matching all of them may stay.
            page.Fields["txtMaHDSearch"] = "HD0";
            page.Set("cbbLoaiHoaDonSearch", "Hóa đơn điện");
            page.Set("cbbTrangThaiHoaDonSearch", "Chưa thanh toán");
            page.Set("cbbKhuVucSearch", "Khu B");
            page.Fields["dateNgayBatDauSearch"] = "2026-10-01";
            await page.Click("bntSearch");
            Assert.NotNull(page.Row("HD011"));
            // The row checkbox id appears exactly once in the markup, so HD011 is the only row
            // left in the grid.
            Assert.Single(Regex.Matches(page.Html, "chkSelect\""));

            // A new page is opened so the empty search starts with no filters; it must list HD001
            // and still show a link to page 2.
            page = await BillsPage.Open();
            await page.Click("bntSearch");
            Assert.NotNull(page.Row("HD001"));
            Assert.Contains("Page$2", page.Html);
        }

        [Fact]
        public async Task PageSizeAllShowsEveryRowAndPageSizeKeepsTheFilter()
        {
            BillsPage page = await BillsPage.Open();
            await page.Choose("ddlPageSize", "All");
            Assert.NotNull(page.Row("HD001"));
            Assert.NotNull(page.Row("HD012"));
            // With "All", HD001 and HD012 share one page and no pager link is rendered.
            Assert.DoesNotContain("Page$2", page.Html);

            // The status is set without posting; changing the page size must apply it, dropping
            // the bill HD001 and keeping the unpaid HD011.
            page.Set("cbbTrangThaiHoaDonSearch", "Chưa thanh toán");
            await page.Choose("ddlPageSize", "20");
            Assert.Null(page.Row("HD001"));
            Assert.NotNull(page.Row("HD011"));
        }

        [Fact]
        public async Task SearchCascades()
        {
            BillsPage page = await BillsPage.Open();
            await page.Choose("cbbKhuVucSearch", "Khu A");
            // Choosing an area narrows the room combo to that area's rooms after the placeholder.
            Assert.Equal(new[] { Choose, "A101", "A102" }, page.Options("cbbPhongSearch"));
            await page.Choose("cbbLoaiBieuGiaHoaDonSearch", "Nước bậc cao");
            // A plan drives its bill type upward, and a type then narrows the plans to its own
            // two.
            Assert.Equal("Hóa đơn nước", page.Selected("cbbLoaiHoaDonSearch"));
            await page.Choose("cbbLoaiHoaDonSearch", "Hóa đơn điện");
            Assert.Equal(new[] { Choose, "Điện sinh hoạt", "Điện bậc cao" }, page.Options("cbbLoaiBieuGiaHoaDonSearch"));
        }

        [Fact]
        public async Task DialogCascades()
        {
            BillsPage page = await BillsPage.Open();
            await page.Post("lkbtAddNew");
            await page.Choose("cbbPhongDialog", "B201");
            // In the dialog a room selects its area, an area narrows the rooms, and a lodging plan
            // selects the lodging type and brings back the maximum-occupancy box.
            Assert.Equal("Khu B", page.Selected("cbbKhuVucDialog"));
            await page.Choose("cbbKhuVucDialog", "Khu A");
            Assert.Equal(new[] { Choose, "A101", "A102" }, page.Options("cbbPhongDialog"));
            await page.Choose("cbbLoaiBieuGiaHoaDonDialog", "Nội trú phòng 8 người");
            Assert.Equal("Hóa đơn nội trú", page.Selected("cbbLoaiHoaDonDialog"));
            Assert.Contains("txtSoLuongToiDaDialog", page.Html);
        }

        [Fact]
        public async Task UtilityBillAmountIsTheReadingDifferenceTimesThePriceAndPaidStampsTheCollectionDate()
        {
            BillsPage page = await BillsPage.Open();
            page.Fields["txtMaHDSearch"] = "HD101";
            await page.Post("lkbtAddNew");
            page.Fields["txtMaHDDialog"] = "HD101";
            page.Set("cbbCBQLDialog", "Nguyễn Văn An");
            await page.Choose("cbbLoaiBieuGiaHoaDonDialog", "Điện sinh hoạt");
            await page.Choose("cbbPhongDialog", "B202");
            page.Fields["txtChiSoTruocDialog"] = "100";
            page.Fields["txtChiSoSauDialog"] = "160";
            await page.Choose("cbbTrangThaiHoaDonDialog", "Đã thanh toán");
            await page.Click("bntNewSaveDialog");
            // Readings 100 to 160 give 60 units, and the expected amount 180000 works out to 3000
            // per unit for this plan.
            Assert.Equal("180000", page.Row("HD101")[6]);
            // Cell 10 is the collection date; the paid status must stamp it with today's date in
            // dd/MM/yyyy.
            Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), page.Row("HD101")[10]);

            page.Tick("HD101");
            await page.Post("lkbtEditShow");
            // Reopening the saved bill must give back both stored readings and their difference.
            Assert.Equal(new[] { "100", "160", "60" }, new[] { page.Value("txtChiSoTruocDialog"), page.Value("txtChiSoSauDialog"), page.Value("txtHieuSoDialog") });
        }

        [Fact]
        public async Task UsedCodeIsRefusedOnAddAndEdit()
        {
            const String used = "[KTX] - Mã hóa đơn này đã được sử dụng với một hóa đơn khác";
            BillsPage page = await BillsPage.Open();
            await page.Post("lkbtAddNew");
            // Both add and edit must refuse HD001 because that code is already taken; after the
            // refused edit, HD002 must still be in the grid.
            page.Fields["txtMaHDDialog"] = "HD001";
            await page.Click("bntNewSaveDialog");
            Assert.Contains(used, page.Alerts);

            page.Tick("HD002");
            await page.Post("lkbtEditShow");
            page.Fields["txtMaHDDialog"] = "HD001";
            await page.Click("bntEditSaveDialog");
            Assert.Contains(used, page.Alerts);
            Assert.NotNull(page.Row("HD002"));
        }

        [Theory]
        [InlineData("", "50", "[KTX] - Bạn chưa nhập chỉ số trước")]
        [InlineData("10", "abc", "[KTX] - chỉ số sau phải là số nguyên")]
        [InlineData("200", "100", "Chỉ số trước phải nhỏ hơn chỉ số sau")]
        public async Task MeterDifferenceMessages(String before, String after, String message)
        {
            BillsPage page = await BillsPage.Open();
            await page.Post("lkbtAddNew");
            await page.Choose("cbbLoaiHoaDonDialog", "Hóa đơn điện");
            page.Fields["txtChiSoTruocDialog"] = before;
            page.Fields["txtChiSoSauDialog"] = after;
            await page.Post("txtChiSoSauDialog");
            Assert.Contains(message, page.Alerts);
            Assert.Equal("", page.Value("txtHieuSoDialog"));
        }

        [Fact]
        public async Task PaidBillOpensLockedTheNextUnpaidOneDoesNotAndAddShowsItsSaveButton()
        {
            BillsPage page = await BillsPage.Open();
            page.Tick("HD001");
            await page.Post("lkbtEditShow");
            // Paid bill HD001 opens with the code disabled and no edit-save button, while unpaid
            // HD002 opens editable with that button.
            Assert.True(page.Disabled("txtMaHDDialog"));
            Assert.DoesNotContain("name=\"bntEditSaveDialog\"", page.Html);

            page.Tick("HD002");
            await page.Post("lkbtEditShow");
            Assert.False(page.Disabled("txtMaHDDialog"));
            Assert.Contains("name=\"bntEditSaveDialog\"", page.Html);

            // Opening Add afterwards must swap the buttons, showing only the new-save one.
            await page.Post("lkbtAddNew");
            Assert.Contains("name=\"bntNewSaveDialog\"", page.Html);
            Assert.DoesNotContain("name=\"bntEditSaveDialog\"", page.Html);
        }

        [Fact]
        public async Task NothingTickedForEditAndDelete()
        {
            BillsPage page = await BillsPage.Open();
            // With nothing ticked, edit must raise the alert and keep the dialog closed, and
            // delete must raise the same alert.
            await page.Post("lkbtEditShow");
            Assert.Contains(JobTests.NothingTicked, page.Alerts);
            Assert.False(page.DialogShown);
            await page.Post("lbtDeletes");
            Assert.Contains(JobTests.NothingTicked, page.Alerts);
        }
    }
}
