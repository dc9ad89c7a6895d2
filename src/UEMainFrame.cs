using UnityEngine;
using BelraVex;

/// <summary>
/// The start component that the first scene holds, on the object named "MainFramework": it
/// creates the engine root and the game, enters the login instance, and runs them each frame.
/// </summary>
public class UEMainFrame : MonoBehaviour
{
    public enum CLIENT_STATE
    {
        GAMELOGIN,
        GAMEGAME,
        RECONNECT,
    }

    public enum LOGOUT_TYPE
    {
        NONE,
        EXIT,
        BACKLOGIN,
        RESELROLE,
        RECONNECT,
        DATAMIGRATE,
    }

    public static class ResourceLoadLevel
    {
        public const RESOURCE_LOADING_LEVEL High = RESOURCE_LOADING_LEVEL.NORMAL;
    }

    // The login scene is instance 0, the world in which UEGame sends no time check.
    public const int LOGIN_INSTANCE_ID = 0;

    private static UEMainFrame mInstance = null;

    private bool mRestart = false;
    private UEPauseInfo mPauseInfo = null;

    public static UEMainFrame Get()
    {
        return mInstance;
    }

    public UEGame Game { get; private set; }
    public CLIENT_STATE ClientState { get; private set; }
    public LOGOUT_TYPE LogoutType { get; private set; }
    public bool StartGameSent { get; set; }
    public bool AppPaused { get; private set; }
    public float ScreenScale { get; private set; }

    public static RESOURCE_LOADING_LEVEL GetResourceLoadLevel()
    {
        UEResourceMan resMgr = BelraVexRoot.ResMgr;
        if (resMgr == null)
            return ResourceLoadLevel.High;
        return resMgr.LoadingLevel;
    }

    void Awake()
    {
        mInstance = this;
        // The frame lives on through the loads of the instances' scenes.
        DontDestroyOnLoad(gameObject);
        ScreenScale = Screen.width > 0 ? (float)Screen.height / Screen.width : 1.0f;
        if (UEPlatform.Platform.UseDebugSet)
            gameObject.AddComponent<UEProfiler>();
        StartUp();
    }

    /// <summary>
    /// Engine root first, since UEGame.Init reads its resource manager, then the game and the
    /// login instance. A failed Init leaves Game null, so nothing is ticked.
    /// </summary>
    private void StartUp()
    {
        BelraVexRoot.InitRoot(RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES, Application.isEditor);

        UEGame game = new UEGame();
        Game = game;
        if (!game.Init())
        {
            UELogMan.LogError("UEMainFrame: game init failed", LoggerFile.LF_DEFAULT);
            Game = null;
            return;
        }

        ClientState = CLIENT_STATE.GAMELOGIN;
        LogoutType = LOGOUT_TYPE.NONE;
        StartGameSent = false;
        Game.LoadType = UEGame.LOADING_TYPE.FIRST_LOGIN;
        Game.DoStartLogin(LOGIN_INSTANCE_ID, false);
    }

    private void Release()
    {
        if (Game != null)
        {
            Game.Release();
            Game = null;
        }
        UELogin.Release();
        BelraVexRoot.DestroyRoot();
    }

    void Update()
    {
        // EXIT restarts the client without waiting for the server.
        if (mRestart)
        {
            mRestart = false;
            Release();
            StartUp();
            return;
        }

        if (BelraVexRoot.Root != null)
            BelraVexRoot.Root.Update();

        // The phone's back key opens the quit window, and closes it again.
        if (Input.GetKeyDown(KeyCode.Escape) && UEGlobal.GetUIMan() != null)
        {
            DlgQuitGame quitGame = UEGlobal.GetUIMan().GetDialog<DlgQuitGame>();
            if (quitGame != null && quitGame.IsShow())
                quitGame.Close();
            else
                UEGlobal.GetUIMan().OpenDialog<DlgQuitGame>(false);
        }

        if (Game != null)
            Game.Tick((uint)(Time.deltaTime * 1000));
    }

    void LateUpdate()
    {
        if (BelraVexRoot.Root != null)
            BelraVexRoot.Root.LateUpdate();
    }

    void OnLevelWasLoaded(int level)
    {
        if (BelraVexRoot.Root != null)
            BelraVexRoot.Root.OnLevelWasLoaded();
    }

    void OnApplicationPause(bool paused)
    {
        AppPaused = paused;
        // A pause held too long closes the session; coming back in time keeps it.
        if (mPauseInfo == null)
            mPauseInfo = new UEPauseInfo();
        if (paused)
            mPauseInfo.BeginPause();
        else
            mPauseInfo.Release();
        // The phone shows the local notifications while the game is in the background.
        UELocalNotify.Get().ClearAllNotifies();
        if (paused)
            UELocalNotify.Get().RegistLocalNotifies();
        if (paused || Game == null)
            return;

        // Back in the foreground: the next game start checks the version again.
        if (Game.VersionCheck != null)
            Game.VersionCheck.ReturnToFrontDesk = true;
        if (Game.GameSession != null)
            Game.GameSession.DoReconnectWhenBackToGame();
    }

    void OnDestroy()
    {
        if (mPauseInfo != null)
            mPauseInfo.Release();
        Release();
        if (mInstance == this)
            mInstance = null;
    }

    /// <summary>
    /// RECONNECT only ends the game state; the other types also load the login instance again,
    /// whose loading end (UEGame.OnLoadingFinished) resumes the login for the matching load type.
    /// </summary>
    public void LogoutGame(LOGOUT_TYPE type)
    {
        LogoutType = type;
        StartGameSent = false;
        if (type == LOGOUT_TYPE.EXIT)
        {
            mRestart = true;
            return;
        }

        ClientState = type == LOGOUT_TYPE.RECONNECT ? CLIENT_STATE.RECONNECT : CLIENT_STATE.GAMELOGIN;
        if (Game == null)
            return;

        Game.DoLogoutGame(type);
        if (type == LOGOUT_TYPE.RECONNECT)
            return;

        if (type == LOGOUT_TYPE.BACKLOGIN)
            Game.LoadType = UEGame.LOADING_TYPE.BACK_TO_LOGIN;
        else if (type == LOGOUT_TYPE.DATAMIGRATE)
            Game.LoadType = UEGame.LOADING_TYPE.DATAMIGRATE;
        else
            Game.LoadType = UEGame.LOADING_TYPE.BACK_SEL_ROLE;

        UEGlobal.GetUIMan().ChangeStage(UIStage.UIStageType.Login);
        Game.DoStartLogin(LOGIN_INSTANCE_ID, false);
    }

    public void StartGame(int worldTid, Vector3 startPos)
    {
        if (Game == null)
            return;

        ClientState = CLIENT_STATE.GAMEGAME;
        LogoutType = LOGOUT_TYPE.NONE;
        StartGameSent = false;
        Game.LoadType = UEGame.LOADING_TYPE.START_GAME;
        Game.DoStartGame(worldTid, startPos);
    }

    public void CreateMainUI()
    {
        UIManager uiMan = UEGlobal.GetUIMan();
        if (uiMan == null)
            return;

        uiMan.OpenDialog<DlgMain>(false);
        uiMan.OpenDialog<DlgTargetMain>(false);
        uiMan.OpenDialog<DlgJoystick>(false);
    }

    /// <summary>
    /// Lets go of the joystick's finger, so no move carries over into the next instance.
    /// </summary>
    public void ResetEasyTouch()
    {
        if (EasyTouchInput.JoystickFingerIndex >= 0)
            EasyTouch.ResetTouch(EasyTouchInput.JoystickFingerIndex);
        EasyTouchInput.JoystickFingerIndex = -1;
    }
}
