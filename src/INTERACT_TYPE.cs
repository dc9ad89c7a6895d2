/// <summary>
/// Interaction directions: HOST_ATTACK is 0 and ATTACK_HOST is 1.
/// </summary>
public enum INTERACT_TYPE
{
    HOST_ATTACK = 0,
    ATTACK_HOST,
}
