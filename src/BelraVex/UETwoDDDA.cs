namespace BelraVex
{
    /// <summary>
    /// State of a 2D DDA walk over a grid: start and end cells, the step sign and cell count per
    /// axis, the major axis, and the error terms of the walk.
    /// </summary>
    public class UETwoDDDA
    {
        public int[] vStart = new int[2];
        public int[] vEnd = new int[2];
        public int[] s = new int[2];
        public int[] aSteps = new int[2];
        public int iMajor;
        public float d;
        public float e;
        public float i;
        public float c;
    }
}
