// Stand-in for the shared pumaStok library (not in this repository).
namespace pumaStok
{
    public class StokKarti
    {
    }
}
