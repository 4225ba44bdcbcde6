-- Company database, one per company and year, named Firma + FirmaYil (e.g. PUMADB_DEMO_2026)
CREATE TABLE SistemKilit (
    Gun int NOT NULL,
    Tarih datetime NOT NULL,
    Aktif bit NOT NULL
);

CREATE TABLE pumaStokSonDurumView (
    StokID bigint NOT NULL,
    StokKod nvarchar(50) NOT NULL,
    StokTip int NOT NULL,
    StokIsim nvarchar(250) NOT NULL,
    StokBirim nvarchar(20) NOT NULL,
    BayatStok bit NOT NULL,
    DepoID bigint NOT NULL,
    DepoKod nvarchar(50) NOT NULL,
    DepoTip int NOT NULL,
    DepoIsim nvarchar(250) NOT NULL,
    Tarih datetime NOT NULL,
    ToplamGiris float NOT NULL,
    ToplamCikis float NOT NULL
);

CREATE TABLE CariKart (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Kod nvarchar(50) NOT NULL,
    Isim nvarchar(250) NOT NULL,
    Tip int NOT NULL DEFAULT 0
);

CREATE TABLE StokKarti (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Kod nvarchar(50) NOT NULL,
    Isim nvarchar(250) NOT NULL,
    Birim nvarchar(20) NOT NULL DEFAULT '',
    Tip int NOT NULL DEFAULT 0,
    Fiyat float NOT NULL DEFAULT 0,
    DegisimZamani datetime NOT NULL DEFAULT GETDATE()
);

CREATE TABLE StokDepo (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Kod nvarchar(50) NOT NULL,
    Isim nvarchar(250) NOT NULL,
    Tip int NOT NULL DEFAULT 0
);

CREATE TABLE CariHareket (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Tarih datetime NOT NULL,
    CariID bigint NOT NULL,
    IslemTipi int NOT NULL,
    OdemeTipi int NOT NULL,
    Borc float NOT NULL,
    Alacak float NOT NULL,
    EvrakSeriNo nvarchar(50) NOT NULL,
    Aciklama nvarchar(250) NOT NULL,
    KaynakTip nvarchar(50) NOT NULL,
    KaynakID bigint NOT NULL
);

CREATE TABLE StokHareket (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Tarih datetime NOT NULL,
    StokID bigint NOT NULL,
    DepoID bigint NOT NULL,
    IslemTipi int NOT NULL,
    Giris float NOT NULL,
    Cikis float NOT NULL,
    Fiyat float NOT NULL,
    CariID bigint NOT NULL,
    EvrakSeriNo nvarchar(50) NOT NULL,
    Aciklama nvarchar(250) NOT NULL,
    KaynakTip nvarchar(50) NOT NULL,
    KaynakID bigint NOT NULL,
    BayatStok bit NOT NULL DEFAULT 0
);

CREATE TABLE IrsaliyeFatura (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Tip int NOT NULL,
    SeriNo nvarchar(50) NOT NULL,
    Tarih datetime NOT NULL,
    CariID bigint NOT NULL,
    DepoID bigint NOT NULL,
    Tutar float NOT NULL,
    Aciklama nvarchar(250) NOT NULL,
    KaynakTip nvarchar(50) NOT NULL,
    KaynakID bigint NOT NULL
);

CREATE TABLE EvrakKalem (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    EvrakID bigint NOT NULL,
    EvrakTip nvarchar(50) NOT NULL,
    EvrakSeriNo nvarchar(50) NOT NULL,
    KalemNo int NOT NULL,
    StokID bigint NOT NULL,
    DepoID bigint NOT NULL,
    Miktar float NOT NULL,
    Fiyat float NOT NULL,
    Tutar float NOT NULL,
    KaynakID bigint NOT NULL
);

-- The pool: transactions written by branches, mobile devices and the integration API, posted by HavuzEntegrasyon
CREATE TABLE HavuzIslem (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Tip nvarchar(50) NOT NULL,
    Kaynak nvarchar(50) NOT NULL,
    KaynakID nvarchar(200) NOT NULL,
    Tarih datetime NOT NULL,
    CariID bigint NOT NULL,
    DepoID bigint NOT NULL,
    HedefDepoID bigint NOT NULL,
    EvrakSeriNo nvarchar(50) NOT NULL,
    Aciklama nvarchar(250) NOT NULL,
    Iptal bit NOT NULL,
    Durum int NOT NULL,
    Hata nvarchar(max) NOT NULL,
    EntegreZamani datetime NOT NULL
);

CREATE TABLE HavuzStok (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    HavuzID bigint NOT NULL,
    SiraNo int NOT NULL,
    StokID bigint NOT NULL,
    DepoID bigint NOT NULL,
    Miktar float NOT NULL,
    Fiyat float NOT NULL,
    Tutar float NOT NULL,
    Iade bit NOT NULL,
    Aciklama nvarchar(250) NOT NULL
);

CREATE TABLE HavuzCari (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    HavuzID bigint NOT NULL,
    SiraNo int NOT NULL,
    CariID bigint NOT NULL,
    OdemeTipi int NOT NULL,
    Tutar float NOT NULL,
    EvrakSeriNo nvarchar(50) NOT NULL,
    Aciklama nvarchar(250) NOT NULL
);

-- Pool integration: one row per pool record type (HavuzIslem.Tip) posted, every Periyod seconds
CREATE TABLE HavuzParametre (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    KayitTip nvarchar(50) NOT NULL,
    Periyod int NOT NULL
);

-- Recipes: Miktar of the product StokID is made from the ReceteDetay lines' materials
CREATE TABLE Recete (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    StokID bigint NOT NULL,
    ReceteNo int NOT NULL DEFAULT 0,
    Miktar float NOT NULL DEFAULT 1
);

CREATE TABLE ReceteDetay (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    ReceteID bigint NOT NULL,
    StokID bigint NOT NULL,
    Miktar float NOT NULL
);

-- The company's parameters (module, code, value)
CREATE TABLE Parametre (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Modul nvarchar(50) NOT NULL,
    Kod nvarchar(50) NOT NULL,
    Deger nvarchar(250) NOT NULL DEFAULT ''
);

-- Customer prices of stock cards, read by mobile shipments
CREATE TABLE StokFiyat (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    StokID bigint NOT NULL,
    CariID bigint NOT NULL,
    Fiyat float NOT NULL
);

-- Each account's totals for a day and currency, written by CariSonDurum
CREATE TABLE pumaCariSonDurumView (
    CariID bigint NOT NULL,
    CariKod nvarchar(50) NOT NULL,
    CariTip int NOT NULL,
    CariKisaUnvan nvarchar(250) NOT NULL,
    Tarih datetime NOT NULL,
    ParaBirimi nvarchar(10) NOT NULL,
    ToplamBorc float NOT NULL,
    ToplamAlacak float NOT NULL,
    ToplamRiskBorc float NOT NULL,
    ToplamRiskAlacak float NOT NULL
);

CREATE TABLE Ajanda (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    KullaniciID bigint NOT NULL,
    Firma bit NOT NULL,
    Tip int NOT NULL,
    Onem int NOT NULL,
    Baslangic datetime NOT NULL,
    Bitis datetime NOT NULL,
    Konu nvarchar(250) NOT NULL,
    Tutar float NOT NULL,
    Sonuc int NOT NULL,
    OnculID bigint NOT NULL
);

-- The last e-waybill number given per series and year (pumaMOC.EIrsaliyeSeriNo)
CREATE TABLE EIrsaliyeSeri (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Seri nvarchar(3) NOT NULL,
    Yil int NOT NULL,
    SonNo int NOT NULL
);
