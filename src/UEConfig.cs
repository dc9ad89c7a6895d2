using System;
using UnityEngine;
using LANRAREL.Common;

/// <summary>
/// Client settings. The game settings belong to the role and are kept by the server
/// (GetGameConfig / SetGameConfig); the system settings belong to the device and are kept in
/// PlayerPrefs; the debug settings are not kept.
/// </summary>
public class UEConfig
{
    public enum ScreenShotType
    {
        SST_FULL = 0,
        SST_MAINCAMERA,
        SST_SHARE,
        SST_WATERMARK,
    }

    public enum TargetSelectStrategy
    {
        NEAREST = 0,
        COUNTER_ATTACK,
    }

    public enum UIModelID
    {
        PLAYER_SKILL_PREVIEW = 0,
        NPC_SKILL_TARGET,
        WING,
        COUNT,
    }

    public enum DlgSelectIndexEnum
    {
        CURINDEX_DLGINVENTORY = 0,
        COUNT,
    }

    public class DebugSetting
    {
        public bool changeText;
        public bool showLocalChat = true;
        public bool showID;
        public bool showState;
        public float hostSpeed;
    }

    public class GameSetting
    {
        public bool isGameCam2DMode;
        public bool autoReborn;
        public bool modifyCamWhenCastSkill = true;
        public bool joyStickFollow;
        public bool autoAgreeLeaderInvite;
        public bool autoFatigueClear;
        public bool hasClickOpenServerBtn;
        public bool CanShowPageNotice = true;
        public int LastShowPageNoticeTime;
        public uint traceTask;
        public uint traceBranchTask;
        public int[] dlgIndexes = new int[(int)DlgSelectIndexEnum.COUNT];
    }

    public class SystemSetting
    {
        public int GeneralLevel = 2;
        public int ShadowLevel = 1;
        public bool FastMode;
        public bool IsLoadUITexture = true;
        public bool[] IsLoadUIModels;
        public bool[] IsLoadEffects = new bool[0];
        public TargetSelectStrategy targetStrategy = TargetSelectStrategy.NEAREST;
        public bool Is3DTouch;
    }

    // Version of the game settings block that SaveGameConfigs writes.
    public const int GAME_CONFIG_VERSION = 1;
    // A pending save of the game settings is sent at most this often (ms).
    public const uint SAVE_INTERVAL = 5000;

    public DebugSetting DebugSet { get; private set; }
    public GameSetting GameSet { get; private set; }
    public SystemSetting SysSet { get; private set; }

    private bool mDefaultState = true;
    private bool mSaveGameConfig;
    private uint mSaveCounter;

    public UEConfig()
    {
        DebugSet = new DebugSetting();
        GameSet = new GameSetting();
        SysSet = new SystemSetting();
    }

    public bool Init()
    {
        SysSet.GeneralLevel = PlayerPrefs.GetInt("GeneralLevel", SysSet.GeneralLevel);
        SysSet.ShadowLevel = PlayerPrefs.GetInt("ShadowLevel", SysSet.ShadowLevel);
        SysSet.FastMode = PlayerPrefs.GetInt("FastMode", 0) != 0;
        SysSet.IsLoadUITexture = PlayerPrefs.GetInt("IsLoadUITexture", 1) != 0;
        SysSet.targetStrategy = (TargetSelectStrategy)PlayerPrefs.GetInt("TargetStrategy", (int)SysSet.targetStrategy);
        SysSet.IsLoadUIModels = new bool[(int)UIModelID.COUNT];
        for (int i = 0; i < SysSet.IsLoadUIModels.Length; i++)
        {
            SysSet.IsLoadUIModels[i] = true;
        }
        DefaultGameConfigs();
        return true;
    }

    public void Tick(uint deltaTime)
    {
        if (!mSaveGameConfig)
        {
            return;
        }
        mSaveCounter += deltaTime;
        if (mSaveCounter >= SAVE_INTERVAL && !mDefaultState)
        {
            SaveGameConfigs(true);
        }
    }

    public void DefaultGameConfigs()
    {
        GameSet = new GameSetting();
        mDefaultState = true;
    }

    public void SetDefaultState(bool state)
    {
        mDefaultState = state;
    }

    public int GetDlgIndexSetting(DlgSelectIndexEnum index)
    {
        return GameSet.dlgIndexes[(int)index];
    }

    public void Load3Dtouch(bool open)
    {
        SysSet.Is3DTouch = open;
    }

    /// <summary>
    /// Queues the game settings for the server, or sends them at once when immediately is set.
    /// The system settings are written to PlayerPrefs at once either way.
    /// </summary>
    public void SaveGameConfigs(bool immediately = false)
    {
        PlayerPrefs.SetInt("GeneralLevel", SysSet.GeneralLevel);
        PlayerPrefs.SetInt("ShadowLevel", SysSet.ShadowLevel);
        PlayerPrefs.SetInt("FastMode", SysSet.FastMode ? 1 : 0);
        PlayerPrefs.SetInt("IsLoadUITexture", SysSet.IsLoadUITexture ? 1 : 0);
        PlayerPrefs.SetInt("TargetStrategy", (int)SysSet.targetStrategy);
        PlayerPrefs.Save();

        // Until the server's settings have come (or the server has none), sending would
        // overwrite them with the defaults, so the save waits.
        mSaveGameConfig = true;
        if (!immediately || mDefaultState)
        {
            return;
        }
        mSaveGameConfig = false;
        mSaveCounter = 0;
        OctetsStreamLE os = new OctetsStreamLE();
        os.marshal(GAME_CONFIG_VERSION);
        os.marshal(GameSet.isGameCam2DMode);
        os.marshal(GameSet.autoReborn);
        os.marshal(GameSet.modifyCamWhenCastSkill);
        os.marshal(GameSet.joyStickFollow);
        os.marshal(GameSet.autoAgreeLeaderInvite);
        os.marshal(GameSet.autoFatigueClear);
        os.marshal(GameSet.hasClickOpenServerBtn);
        os.marshal(GameSet.CanShowPageNotice);
        os.marshal(GameSet.LastShowPageNoticeTime);
        os.marshal(GameSet.traceTask);
        os.marshal(GameSet.traceBranchTask);
        os.marshal(GameSet.dlgIndexes.Length);
        for (int i = 0; i < GameSet.dlgIndexes.Length; i++)
        {
            os.marshal(GameSet.dlgIndexes[i]);
        }
        UEC2SDlv.SetGameConfig(os);
    }

    /// <summary>
    /// Reads the block that SaveGameConfigs wrote; throws on a short or foreign block, and the
    /// caller then falls back to the defaults.
    /// </summary>
    public void UnMarshalGameConfig(OctetsStreamLE os)
    {
        int version = os.unmarshal_int();
        if (version != GAME_CONFIG_VERSION)
        {
            throw new FormatException("game config version " + version);
        }
        GameSetting set = new GameSetting();
        set.isGameCam2DMode = os.unmarshal_boolean();
        set.autoReborn = os.unmarshal_boolean();
        set.modifyCamWhenCastSkill = os.unmarshal_boolean();
        set.joyStickFollow = os.unmarshal_boolean();
        set.autoAgreeLeaderInvite = os.unmarshal_boolean();
        set.autoFatigueClear = os.unmarshal_boolean();
        set.hasClickOpenServerBtn = os.unmarshal_boolean();
        set.CanShowPageNotice = os.unmarshal_boolean();
        set.LastShowPageNoticeTime = os.unmarshal_int();
        set.traceTask = os.unmarshal_uint();
        set.traceBranchTask = os.unmarshal_uint();
        int count = os.unmarshal_int();
        for (int i = 0; i < count; i++)
        {
            int index = os.unmarshal_int();
            if (i < set.dlgIndexes.Length)
            {
                set.dlgIndexes[i] = index;
            }
        }
        GameSet = set;
        mDefaultState = false;
    }
}
