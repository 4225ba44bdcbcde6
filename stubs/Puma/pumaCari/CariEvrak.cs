// Stand-in for the shared pumaCari library (not in this repository).
namespace pumaCari
{
    public class CariEvrak
    {
    }
}
