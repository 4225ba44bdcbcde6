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
