// Stand-in for the shared pumaEntegrasyon library (not in this repository).
namespace pumaEntegrasyon
{
    public class Evrak
    {
    }
}
