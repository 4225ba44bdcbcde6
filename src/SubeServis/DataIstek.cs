using System;

namespace pumaService.SubeServis
{
    public partial class DataIstek
    {
        public Boolean Sil { get; set; }
        public Boolean StatuIletildi { get; set; }

        private void Load(String SqlWhere)
        {
        }
    }

    public partial class DataIstekCariKalem
    {
        public DataIstekCariKalem(String json)
        {
            Init();
        }

        private void Load(String SqlWhere)
        {
        }
    }
}
