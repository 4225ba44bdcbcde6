// Stand-in for the shared pumaSistem library's ResultInfo (not in this repository): one result
// type in the several shapes the service's files use.
namespace pumaSistem
{
    public enum ResultCode { Successfull, Error }

    public static class Sonuc
    {
        public const ResultInfo.eResult Basarisiz = ResultInfo.eResult.Error;
    }

    public class ResultInfo
    {
        public enum eResult { OK, Error }

        public eResult Result = eResult.OK;
        public string Information = "";
        public object Tag;
        public string sLastSqlStatement = "";

        public ResultInfo() { }

        public ResultInfo(bool basarili, string bilgi, object tag)
        {
            Result = basarili ? eResult.OK : eResult.Error;
            Information = bilgi;
            Tag = tag;
        }

        public ResultInfo(ResultCode kod) : this(kod == ResultCode.Successfull, "", null) { }

        public bool Success { get { return Result == eResult.OK; } }
        public bool bResult { get { return Success; } set { Result = value ? eResult.OK : eResult.Error; } }
        public string sMessage { get { return Information; } set { Information = value; } }
    }
}
