// Stand-in for the shared pumaStok library (not in this repository): the stock movements that a condition finds.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaStok
{
    public class StokHareketList : VeriKayitList<StokHareket>
    {
    }
}
