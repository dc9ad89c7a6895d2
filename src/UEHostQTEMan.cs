/// <summary>
/// The host's QTE: a prompt to cast the profession's QTE skills while a boss is broken. It shows
/// the prompt, adds up the damage done in it and, after a quit, closes it once QUIT_DELAY has
/// passed.
/// </summary>
public class UEHostQTEMan
{
    public const uint QUIT_DELAY = 1000;

    private CHARACTER_CLASS_CONFIG mClassConf;
    private UECounter mCntQuit = new UECounter();

    public int lastSendQTESkillId;

    public UEHostQTEMan()
    {
        mCntQuit.period = QUIT_DELAY;
        mCntQuit.pause = true;
    }

    public bool UICreated { get; private set; }
    public bool Showing { get; private set; }
    public bool EffectResReady { get; private set; }
    public long TotalDamage { get; private set; }

    public void Init(CHARACTER_CLASS_CONFIG conf)
    {
        mClassConf = conf;
    }

    public void InitQTEEffectRes()
    {
        EffectResReady = mClassConf != null;
    }

    public void CreateUI()
    {
        UICreated = true;
        Showing = true;
        TotalDamage = 0;
        mCntQuit.pause = true;
    }

    public void ShowQTE()
    {
        if (UICreated)
            Showing = true;
    }

    public void ShowSkillDamageInQTE(int skill, long damage)
    {
        if (UICreated)
            TotalDamage += damage;
    }

    /// <summary>
    /// The prompt hides now; the QTE ends for good after QUIT_DELAY.
    /// </summary>
    public void QuitQTE()
    {
        Showing = false;
        mCntQuit.Reset();
        mCntQuit.pause = false;
    }

    public void Close()
    {
        UICreated = false;
        Showing = false;
        mCntQuit.pause = true;
    }

    public void Tick(uint deltime)
    {
        if (!mCntQuit.pause && mCntQuit.IncCounter(deltime))
        {
            mCntQuit.pause = true;
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (host != null)
                host.DoRealQuitQTE();
        }
    }
}
