// Stand-in for the shared pumaSistem library's DBQuery (not in this repository): the service names it
// (as db) but calls none of its members.
namespace pumaSistem
{
    public static class DBQuery
    {
    }
}
