// Stand-in for the shared pumaMerkez library (not in this repository).
namespace pumaMerkez
{
    public class YetkiIslem
    {
    }
}
