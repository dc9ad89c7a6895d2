public class UEGSC2SBuyFurniture
{
    public class BuyInfo
    {
        public int statu;
        public int tid;
        public int cellX;
        public int cellZ;
        public int dir;
        public int previewId;
    }
}
