/*
 * Holds one static instance that creates and owns the engine's subsystems: resources, realtime
 * clock, scene, audio, attack actions, effects and camera. InitRoot builds the instance, and Init
 * creates the subsystems. Static properties hand them out. The host must call Update and
 * LateUpdate every frame and OnLevelWasLoaded after each level change. Reset tears the instance
 * down and rebuilds it with the same load type, and DestroyRoot tears it down for good. Most
 * accessors read mSystem without a null check, so they need InitRoot to have run and DestroyRoot
 * not yet.
 */
using UnityEngine;
using UEPlatform;

namespace BelraVex
{
    /// <summary>
    /// 引擎根模块
    /// </summary>
    public class BelraVexRoot
    {
        #region 属性变量
        /// <summary>
        /// 资源管理器
        /// </summary>
        private UEResourceMan mResMgr;
        /// <summary>
        /// 实时管理模块
        /// </summary>
        private UERealtime mRealTime;
        /// <summary>
        /// 场景管理模块
        /// </summary>
        private UEScene mScene;    
        /// <summary>
        /// 摄像机模块
        /// </summary>
        private UECamera mCamera;
        /// <summary>
        /// 声音管理模块
        /// </summary>
        private UEAudioMan mSoundMan;
        /// <summary>
        /// 技能效果模块
        /// </summary>
        private UEAttackActionMan mAttackActionModule;
        /// <summary>
        /// 资源效果管理器
        /// </summary>
        private UEEffectMan mEffectMan;

        /// <summary>
        /// Default only; InitRoot always overwrites it with its argument.
        /// </summary>
        private RES_LOAD_TYPE mResLoadType = RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES_AND_BUNDLE;
        /// <summary>
        /// 单件实例
        /// </summary>
        private static BelraVexRoot mSystem = null;

        /// <summary>
        /// Read from Unity when the class is first used; the setter can point it elsewhere
        /// afterwards.
        /// </summary>
        private static string mPersistentDataPath = Application.persistentDataPath;

        /// <summary>
        /// Zero means no log timestamp taken yet; UpdateLogTime starts its five-second interval
        /// from it.
        /// </summary>
        private float LogTime = 0.0f;

        private bool mbEditor;
        #endregion

            
        /// <summary>
        /// Each call builds a fresh instance and assigns it to mSystem; Reset runs Destroy on the
        /// old one before calling this.
        /// </summary>
        public static void InitRoot (RES_LOAD_TYPE resloadtype = RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES_AND_BUNDLE,bool beditor = false)
        {
            // The JSON utility is prepared before any subsystem exists.
            UEJsonUtil.InitJson ();
            mSystem = new BelraVexRoot ();
            // Editor flag and load type are stored on the new instance before Init builds the
            // subsystems.
            mSystem.mbEditor = beditor;
            mSystem.mResLoadType = resloadtype;
            mSystem.Init ();
        }

        public static string PersistentDataPath {         
            get{
                return mPersistentDataPath;
            } 
            set {
                mPersistentDataPath = value;
            }
        }

        public static BelraVexRoot Root {
            get {				
                return mSystem;
            }
        }

        /// <summary>
        /// Null-guarded, unlike most accessors, so it returns null when no instance exists;
        /// CleaningUpMemory relies on this.
        /// </summary>
        public static UEResourceMan ResMgr {
            get {
                if (null != mSystem) {
                    return mSystem.mResMgr;                
                }
                return null;
            }
        }

        public static UERealtime RealTime {
            get {
                return mSystem.mRealTime;
            }
        }	

        public static UEEffectMan EffectMan {
            get {
                return mSystem.mEffectMan;
            }
        }

        public static UEScene Scene {
            get {
                if (null != mSystem) {
                    return mSystem.mScene;
                }
                return null;
            }
        }

        public static UECamera UECamera {
            get {
                return mSystem.mCamera;
            }
        }

        public static UEAudioMan SoundMan {
            get {
                return mSystem.mSoundMan;
            }
        }

        public static UEAttackActionMan UEAttackActionMan {
            get {
                return mSystem.mAttackActionModule;
            }
        }

        /// <summary>
        /// With no instance this reports editor mode (true) rather than failing.
        /// </summary>
        public static bool IsEditor {
            get {
                if(null==mSystem)	return true;
                return mSystem.mbEditor;
            }
        }

        public static bool IsRunning {
            get {
                return !(null == mSystem);
            }
        }

        /// <summary>
        /// True only for RESLOAD_FROM_RESOURCES; with the default RESOURCES_AND_BUNDLE this is
        /// false and LoadFromBundleAndRes is true.
        /// </summary>
        public static bool LoadFromResource {
            get {
                return mSystem.mResLoadType == RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES;
            }
        }

        /// <summary>
        /// Constant true whatever the load type.
        /// </summary>
        public static bool LoadFromBundle {
            get {
                return true;
            }
        }


        public static bool LoadFromBundleAndRes {
            get {
                return mSystem.mResLoadType == RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES_AND_BUNDLE;
            }
        }

        public static RES_LOAD_TYPE ResLoadType
        {
            get {
                return mSystem.mResLoadType;
            }
            set
            {
                mSystem.mResLoadType = value;
            }
        }

        internal static UEResourceMan ResMgrImp {
            get {
                if (null != mSystem) {
                    return mSystem.mResMgr;                
                }
                return null;
            }
        }

        /// <summary>
        /// The setter swaps the scene module in place; Update, LateUpdate, OnLevelWasLoaded and
        /// Destroy then act on whatever was assigned.
        /// </summary>
        internal static UEScene SceneImp {
            get {
                return mSystem.mScene;
            }
            set {
                mSystem.mScene = value;
            }
        }


        #region 接口函数
        /// <summary>
        /// Quietly does nothing before InitRoot or after teardown.
        /// </summary>
        internal static void SetResourceLoadingLevel(RESOURCE_LOADING_LEVEL level) {
            if(null == mSystem || null == mSystem.mResMgr) {
                return;
            }
            mSystem.mResMgr.SetLoadingLevel(level);
        }

        /// <summary>
        /// Keeps the current load type across the rebuild, but the editor flag goes back to
        /// InitRoot's default of false. With no instance, it starts one with RESLOAD_FROM_BUNDLE.
        /// </summary>
        public static void Reset() {
            RES_LOAD_TYPE type = RES_LOAD_TYPE.RESLOAD_FROM_BUNDLE;
            if(null != mSystem) {
                type = mSystem.mResLoadType;
                mSystem.Destroy();
                mSystem = null;
            }
            InitRoot(type);

        }


        public static void DestroyRoot() {
            if (null != mSystem) {
                mSystem.OnDestory();
            }
        }


        /// <summary>
        /// The resource manager is created and started first. Audio starts muted or unmuted from
        /// the platform's SoundMute setting.
        /// </summary>
        private void Init () {
            mResMgr = new UEResourceMan ();
            mResMgr.Start ();
            mRealTime = new UERealtime ();          
            mScene = new UEScene ();
            mSoundMan = new UEAudioMan ();
            mSoundMan.Mute (UEPlatform.Platform.SoundMute);
            mAttackActionModule = new UEAttackActionMan ();
            mEffectMan = new UEEffectMan ();
            mCamera = new UECamera ();
        }
    
        /// <summary>
        /// Acts on the static mSystem, not on this, and leaves IsRunning false afterwards.
        /// </summary>
        public void OnDestory () {
            mSystem.Destroy ();                               
            mSystem = null;          
        }

        /// <summary>
        /// The clock is advanced before the other modules. Only the resource manager is
        /// null-checked, so this must not run after Destroy.
        /// </summary>
        public void Update () {
            mRealTime.Update ();
            if (null != mResMgr) {
                mResMgr.Update ();
            }           
            mScene.Update ();
            mCamera.Update ();
            mEffectMan.Update ();
            mAttackActionModule.Update ();
            mSoundMan.Update ();
        }
       
        public void LateUpdate () {
            if (null != mScene) {
                mScene.LateUpdate ();
            }
        }

        /// <summary>
        /// Resources, then camera, then scene are told a level has been entered.
        /// </summary>
        public void OnLevelWasLoaded () {
            mSystem.mResMgr.OnEnterScene ();
            mSystem.mCamera.Enter ();
            mSystem.mScene.OnEnter ();
        }

        /// <summary>
        /// Goes through the static accessors, so it affects the current instance and skips modules
        /// that are null; CleanAll reaches only the effect manager.
        /// </summary>
        public void CleaningUpMemory (bool CleanAll = false) {

            if(null != EffectMan) {
                EffectMan.CleaningUpMemory(CleanAll);
            }
            if(null != ResMgr) {
                ResMgr.OnLeaveScene(false);
            }	
        }
        #endregion

        /// <summary>
        /// Tears modules down in a fixed order, with the resource manager released last. The
        /// realtime clock is only dropped, and each field is nulled so the instance cannot be
        /// reused.
        /// </summary>
        private void Destroy () {
            LogTime = 0.0f;
            UEObjectAnimation.Destroy ();
            mSoundMan.Destroy ();
            mSoundMan = null;
            mAttackActionModule.Destroy ();
            mAttackActionModule = null;                        
            mScene.Destroy ();
            mScene = null;
            mEffectMan.Destroy ();
            mEffectMan = null;
            mCamera.Destroy ();
            mCamera = null;
            mResMgr.Release ();
            mResMgr = null;                     
            mRealTime = null;


            // The shared attach helper object is destroyed if it exists; the static field itself
            // is not cleared here.
            if (null != UEModelAttach.msAttachHelper) {
                UEGameObjectUtil.Destroy (UEModelAttach.msAttachHelper, false);
            }
        }

        /// <summary>
        /// LoadFromBundle is always true, so the early return is never taken. For example, with
        /// LogTime 10.0, a call at 15.2 s writes the log and sets LogTime to 15.2.
        /// </summary>
        private void UpdateLogTime()
        {
            if (!LoadFromBundle) {
                return;
            }
            if(LogTime == 0.0f) {
                LogTime = Time.realtimeSinceStartup;
            }
            if(Time.realtimeSinceStartup - LogTime >= 5.0f) {
                UELogMan.CreateOutLog();
                LogTime = Time.realtimeSinceStartup;
            }
        }

    }

} //BelraVex
