// Stand-in for the shared pumaStok library (not in this repository): the stock cards that a condition finds.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaStok
{
    public class StokKartiList : VeriKayitList<StokKarti>
    {
    }
}
