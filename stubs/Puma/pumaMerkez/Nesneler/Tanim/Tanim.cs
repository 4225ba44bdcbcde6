// Stand-in for the shared pumaMerkez library's definitions (not in this repository).
namespace pumaMerkez.Nesneler.Tanim
{
    public class Tanim
    {
        public class Sube
        {
            public string Kod { get; set; } = "";

            /// <summary>
            /// Gives the branch its code, trimmed.
            /// </summary>
            public static Sube Kodla(Sube sube, string kod)
            {
                sube.Kod = (kod ?? "").Trim();
                return sube;
            }
        }
    }
}
