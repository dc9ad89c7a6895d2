// Stands in for the game server's world around the role: the host's speed and the walk he is kept at.
using UnityEngine;

public partial class GSWorld
{
    // Units per second, on foot and mounted.
    private const float RUN_SPEED = 5f;
    private const float MOUNT_SPEED = 8f;

    // With the host's data, the world around him: his speed.
    private void EnterSight()
    {
        UEGSS2CUpdateSelfSpeed speed = Make<UEGSS2CUpdateSelfSpeed>();
        speed.speed = RUN_SPEED;
        speed.mount_speed = MOUNT_SPEED;
        speed.fly_speed = MOUNT_SPEED;
        Send(speed);
    }
}
