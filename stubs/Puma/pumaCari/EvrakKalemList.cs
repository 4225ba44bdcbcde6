// Stand-in for the shared pumaCari library (not in this repository): the document lines that a condition finds.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using pumaSistem;

namespace pumaCari
{
    public class EvrakKalemList : VeriKayitList<EvrakKalem>
    {
    }
}
