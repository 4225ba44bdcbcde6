// Stand-in for the shared pumaPersonel library (not in this repository): the service names its namespace
// in a using but calls nothing of it, so it holds one empty class.
namespace pumaPersonel
{
    internal static class Personel
    {
    }
}
