// Stand-in for the shared pumaHavuz library (not in this repository).
namespace pumaHavuz
{
    public class HavuzIslemList
    {
    }
}
