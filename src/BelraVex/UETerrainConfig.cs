namespace BelraVex
{
    /// <summary>
    /// Size of the current terrain grid: rows and columns of grid cells and the cell and block
    /// sizes.
    /// </summary>
    public class UETerrainConfig
    {
        public int TotalGridRow;
        public int TotalGridCol;
        public float GridSize;
        public float BlockSize;
    }
}
