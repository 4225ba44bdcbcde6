-- Central database (pumaDataMerkez)
CREATE TABLE MerkezParametre (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Grup1 nvarchar(50) NOT NULL,
    Kod nvarchar(50) NOT NULL,
    SayisalDeger float NOT NULL DEFAULT 0,
    MetinDeger nvarchar(250) NOT NULL DEFAULT ''
);

-- The installation's IDs, read by Program.GetIDs; the service stops while either is empty.
INSERT INTO MerkezParametre (Grup1, Kod, SayisalDeger, MetinDeger) VALUES ('Sistem', 'MusteriID', 0, 'DEMO');
INSERT INTO MerkezParametre (Grup1, Kod, SayisalDeger, MetinDeger) VALUES ('Sistem', 'ProgramID', 0, 'PUMA');

CREATE TABLE Log (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Tarih datetime NOT NULL
);

CREATE TABLE ServisFirmaBaglanti (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Tip int NOT NULL,
    Kod nvarchar(50) NOT NULL,
    Firma nvarchar(100) NOT NULL,
    FirmaYil int NOT NULL
);

CREATE TABLE ServisEntegrasyon (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    VeriTabani nvarchar(100) NOT NULL,
    Yer nvarchar(200) NOT NULL,
    SiraNo bigint NOT NULL,
    Kayit nvarchar(max) NOT NULL,
    Entegrasyon int NOT NULL,
    KayitZamani datetime NOT NULL,
    EntegrasyonZamani datetime NOT NULL
);

-- The queue's state per company database, written around each run of EntegreEt3
CREATE TABLE ServisEntegrasyonDurum (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    VeriTabani nvarchar(100) NOT NULL,
    Islem nvarchar(200) NOT NULL,
    Entegrasyon int NOT NULL,
    Zaman datetime NOT NULL
);

CREATE TABLE MobilCihaz (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    CihazNo nvarchar(50) NOT NULL,
    Tip nvarchar(10) NOT NULL,
    VeriTabani nvarchar(100) NOT NULL,
    KullaniciID bigint NOT NULL DEFAULT 0,
    DepoID bigint NOT NULL DEFAULT 0,
    CariID bigint NOT NULL DEFAULT 0,
    POSID bigint NOT NULL DEFAULT 0,
    POSYazici bigint NOT NULL DEFAULT 0,
    SiparisSeri nvarchar(20) NOT NULL DEFAULT '',
    InternetIP nvarchar(50) NOT NULL DEFAULT '',
    KilitGun int NOT NULL DEFAULT 0,
    FiyatYetki bit NOT NULL DEFAULT 0,
    TezgahSiparis bit NOT NULL DEFAULT 0,
    BayiDurum bit NOT NULL DEFAULT 0,
    AracDurum bit NOT NULL DEFAULT 0,
    FisEntegrasyon bit NOT NULL DEFAULT 0,
    EntHavuz int NOT NULL DEFAULT 0,
    HesapKasaID bigint NOT NULL DEFAULT 0,
    HesapKasaMadeniID bigint NOT NULL DEFAULT 0,
    UretimNo int NOT NULL DEFAULT 0,
    MakbuzSeriTahsilat nvarchar(20) NOT NULL DEFAULT '',
    MakbuzSeriTediye nvarchar(20) NOT NULL DEFAULT '',
    TSEGSeriAlis nvarchar(20) NOT NULL DEFAULT '',
    TSEGSeriSatis nvarchar(20) NOT NULL DEFAULT '',
    SonGuncelleme datetime NOT NULL DEFAULT '1900-01-01 00:00:00.000',
    EIrsaliyeSeri nvarchar(3) NOT NULL DEFAULT ''
);

-- The day's exchange rates, written by DovizIslem.GunlukKur_Guncelle
CREATE TABLE DovizKur (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Tarih datetime NOT NULL,
    Kod nvarchar(10) NOT NULL,
    Alis float NOT NULL,
    Satis float NOT NULL
);

-- A user's rights: one row per menu and operation allowed (Islem: pumaMerkez.YetkiIslem)
CREATE TABLE KullaniciYetki (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    KullaniciID bigint NOT NULL,
    MenuKod nvarchar(50) NOT NULL,
    Islem int NOT NULL
);

-- The users a mobile device is given (MobilCihaz.KullaniciID)
CREATE TABLE Kullanici (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Kod nvarchar(50) NOT NULL,
    Isim nvarchar(250) NOT NULL
);
