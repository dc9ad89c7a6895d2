/// <summary>
/// The host rides in his wedding parade; it ends when the parade does (a stand event).
/// </summary>
public class UEHostStateWeddingParade : UEHostState
{
    public UEHostStateWeddingParade(UEHostFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_WEDDINGPARADE;
    }

    public override EVENT_RET OnEvent_Stand()
    {
        return ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
    }
}
