// Stand-in for the shared pumaSistem library (not in this repository).
namespace pumaSistem
{
    public class NesneIslemList
    {
    }
}
