// Stand-in for the shared pumaCari library (not in this repository): the account cards that a condition finds.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaCari
{
    public class CariKartList : VeriKayitList<CariKart>
    {
    }
}
