-- Schema and seed data of the student hostel (KTX) bills, PostgreSQL.
CREATE TABLE KhuVuc (IdKhuVuc serial PRIMARY KEY, TenKhuVuc varchar(100) NOT NULL);
CREATE TABLE LoaiHoaDon (IdLoaiHoaDon int PRIMARY KEY, TenLoaiHoaDon varchar(100) NOT NULL);
CREATE TABLE BieuGiaHoaDon (IdBGHD serial PRIMARY KEY, TenBG varchar(100) NOT NULL,
    IdLoaiHoaDon int NOT NULL REFERENCES LoaiHoaDon, SoTen int NOT NULL, DonVi varchar(20) NOT NULL);
CREATE TABLE Phong (IdPhong serial PRIMARY KEY, TenPhong varchar(50) NOT NULL, IdKhuVuc int NOT NULL REFERENCES KhuVuc,
    IdBGHD int REFERENCES BieuGiaHoaDon, GhiChu varchar(255), SoLuongToiDa int NOT NULL, TongSV int NOT NULL);
CREATE TABLE CanBoQuanLy (IdCBQL serial PRIMARY KEY, HoTenCBQL varchar(100) NOT NULL);
CREATE TABLE HoaDon (IdHD serial PRIMARY KEY, MaHD varchar(50) NOT NULL, IdCBQL int NOT NULL REFERENCES CanBoQuanLy,
    IdPhong int NOT NULL REFERENCES Phong, IdBGHD int NOT NULL REFERENCES BieuGiaHoaDon, SoTien double precision NOT NULL,
    NgayLapBieu timestamp, NgayThu timestamp, TgBatDau date, TgKetThuc date, GhiChu varchar(255),
    DaXoa boolean NOT NULL DEFAULT false, TrangThai int NOT NULL DEFAULT 0);
CREATE TABLE HDNoiTru (IdHDNoiTru serial PRIMARY KEY, IdHD int NOT NULL REFERENCES HoaDon ON DELETE CASCADE,
    SoLuongThucTe int NOT NULL, SoLuongToiDa int NOT NULL);
CREATE TABLE HDSinhHoat (IdHDSH serial PRIMARY KEY, IdHD int NOT NULL REFERENCES HoaDon ON DELETE CASCADE,
    ChiSoTruoc double precision NOT NULL, ChiSoSau double precision NOT NULL, HieuChiSo double precision NOT NULL);

INSERT INTO KhuVuc (TenKhuVuc) VALUES ('Khu A'), ('Khu B');
INSERT INTO LoaiHoaDon VALUES (1, 'Hóa đơn điện'), (2, 'Hóa đơn nước'), (3, 'Hóa đơn nội trú');
INSERT INTO BieuGiaHoaDon (TenBG, IdLoaiHoaDon, SoTen, DonVi) VALUES
    ('Điện sinh hoạt', 1, 3000, 'kWh'), ('Điện bậc cao', 1, 3500, 'kWh'),
    ('Nước sinh hoạt', 2, 8000, 'm3'), ('Nước bậc cao', 2, 10000, 'm3'),
    ('Nội trú phòng 8 người', 3, 150000, 'người'), ('Nội trú phòng 4 người', 3, 250000, 'người');
INSERT INTO Phong (TenPhong, IdKhuVuc, IdBGHD, GhiChu, SoLuongToiDa, TongSV) VALUES
    ('A101', 1, 5, 'Tầng 1', 8, 6), ('A102', 1, 6, 'Tầng 1', 4, 3), ('B201', 2, 5, 'Tầng 2', 8, 8), ('B202', 2, 6, 'Tầng 2', 4, 2);
INSERT INTO CanBoQuanLy (HoTenCBQL) VALUES ('Nguyễn Văn An'), ('Trần Thị Bình');
INSERT INTO HoaDon (MaHD, IdCBQL, IdPhong, IdBGHD, SoTien, NgayLapBieu, NgayThu, TgBatDau, TgKetThuc, GhiChu, TrangThai) VALUES
    ('HD001', 1, 1, 5, 1200000, '2026-09-01', '2026-09-05', '2026-09-01', '2026-09-30', 'Tiền phòng tháng 9', 1),
    ('HD002', 1, 1, 1, 210000, '2026-09-30', NULL, '2026-09-01', '2026-09-30', 'Điện tháng 9', 0),
    ('HD003', 2, 1, 3, 120000, '2026-09-30', NULL, '2026-09-01', '2026-09-30', 'Nước tháng 9', 0),
    ('HD004', 2, 2, 6, 1000000, '2026-09-01', '2026-09-03', '2026-09-01', '2026-09-30', 'Tiền phòng tháng 9', 1),
    ('HD005', 1, 2, 2, 210000, '2026-09-30', '2026-10-02', '2026-09-01', '2026-09-30', 'Điện tháng 9', 1),
    ('HD006', 2, 2, 4, 100000, '2026-09-30', NULL, '2026-09-01', '2026-09-30', 'Nước tháng 9', 0),
    ('HD007', 1, 3, 5, 1200000, '2026-10-01', NULL, '2026-10-01', '2026-10-31', 'Tiền phòng tháng 10', 0),
    ('HD008', 1, 3, 1, 300000, '2026-10-31', '2026-11-02', '2026-10-01', '2026-10-31', 'Điện tháng 10', 1),
    ('HD009', 2, 3, 3, 96000, '2026-10-31', NULL, '2026-10-01', '2026-10-31', 'Nước tháng 10', 0),
    ('HD010', 2, 4, 6, 1000000, '2026-10-01', NULL, '2026-10-01', '2026-10-31', 'Tiền phòng tháng 10', 0),
    ('HD011', 1, 4, 2, 157500, '2026-10-31', NULL, '2026-10-01', '2026-10-31', 'Điện tháng 10', 0),
    ('HD012', 2, 4, 4, 80000, '2026-10-31', '2026-11-03', '2026-10-01', '2026-10-31', 'Nước tháng 10', 1);
INSERT INTO HDNoiTru (IdHD, SoLuongThucTe, SoLuongToiDa) VALUES (1, 6, 8), (4, 3, 4), (7, 8, 8), (10, 2, 4);
INSERT INTO HDSinhHoat (IdHD, ChiSoTruoc, ChiSoSau, HieuChiSo) VALUES (2, 1180, 1250, 70), (3, 300, 315, 15),
    (5, 500, 560, 60), (6, 120, 130, 10), (8, 2000, 2100, 100), (9, 50, 62, 12), (11, 800, 845, 45), (12, 70, 78, 8);
