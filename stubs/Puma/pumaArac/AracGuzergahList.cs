// Stand-in for the shared pumaArac library (not in this repository).
namespace pumaArac
{
    public class AracGuzergahList
    {
    }
}
