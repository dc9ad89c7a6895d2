namespace BelraVex
{
    /// <summary>
    /// Something whose moves may go around obstacles on the client.
    /// </summary>
    public interface IDetourSender
    {
        bool ClientDetour { get; set; }
    }
}
