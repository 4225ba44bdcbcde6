// Stand-in for the shared pumaHavuz library (not in this repository): the pool transactions that a condition finds.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaHavuz
{
    public class HavuzIslemList : VeriKayitList<HavuzIslem>
    {
    }
}
