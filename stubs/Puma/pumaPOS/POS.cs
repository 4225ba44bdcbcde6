// Stand-in for the shared pumaPOS library (not in this repository): the service names its namespace
// in a using but calls nothing of it, so it holds one empty class.
namespace pumaPOS
{
    internal static class POS
    {
    }
}
