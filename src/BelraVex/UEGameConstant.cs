namespace BelraVex
{
    /// <summary>
    /// Unit constants of the game.
    /// </summary>
    public class UEGameConstant
    {
        public const int MillisecondPerSecond = 1000;
    }
}
