// Stand-in for the shared pumaUretim library (not in this repository).
namespace pumaUretim
{
    public class ReceteDetayList
    {
    }
}
