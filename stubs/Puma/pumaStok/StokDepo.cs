// Stand-in for the shared pumaStok library (not in this repository): a depot (or a vehicle), one row of StokDepo.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaStok
{
    public class StokDepo : VeriKayit
    {
        public string Kod = "";
        public string Isim = "";
        public int Tip;
    }
}
