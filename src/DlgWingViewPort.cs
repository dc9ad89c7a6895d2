/*
 * Shows one wing model at a time in a 3D UI viewport and keeps one actor per wing id in a
 * dictionary. SetWingID hides every cached actor, then either shows the cached one again or
 * creates and starts loading a new actor. When a load finishes, the callback matches the loaded
 * path against the wing list, puts the actor under the shared root, applies scale and height
 * offset, plays the show action and raises two flags. A later Tick attaches the root under Parent
 * and enables drag rotation. Close deletes every actor and the root.
 */
using UnityEngine;
using System.Collections.Generic;
using UEPlayerDef;
using BelraVex;

public class DlgWingViewPort : Dlg3DViewPort
{
    /// <summary>
    /// Cache entry for one wing. It is a struct, so a copy read from the dictionary changes the
    /// stored entry only for the reference-typed entity.
    /// </summary>
    struct WingData
    {
        public int id;
        public float scale;
        public float y_offset;
        public UEActorEntity entity;
    }
    /// <summary>
    /// Entries stay until Close, so switching back to a wing reuses its loaded actor instead of
    /// loading it again.
    /// </summary>
    private Dictionary<int, WingData> WingEntityDict = new Dictionary<int, WingData>();

    public GameObject Parent;
    public GameObject RotateCollider;
    /// <summary>
    /// Both flags are set by the load callback, and Tick clears waitForModelLoaded so the finishing
    /// step runs once per completed load.
    /// </summary>
    bool IsResReady = false;
    bool waitForModelLoaded = false;
    /// <summary>
    /// Shared root for every wing actor. The drag-rotation component turns this transform.
    /// </summary>
    private Transform mTransform;

    public UECounter WingCounter;
    public WING_CONFIG confData;

    /// <summary>
    /// The wing currently shown. It is set even when SetWingID returns early, and then the later
    /// lookups simply find no entry.
    /// </summary>
    private int mID;

    public override void OnInit()
    {
        base.OnInit();
        mTransform = UEMonoTools.NewGameObject().transform;//创建模型根节点
    }

    public void SetWingID(int id,float scale,float yOffset)
    {
        var list = WingEntityDict;
        // Only actor properties change here, not the dictionary itself, so the loop can safely run
        // over it.
        foreach (var kl in list)
        {
            var v = kl.Value;
            if (v.entity != null)
            {
                list[kl.Key].entity.Visible = false;
            }
        }
        mID = id;
        if (WingEntityDict.ContainsKey(id))
        {
            WingData data;
            WingEntityDict.TryGetValue(id, out data); 
            if (data.entity != null)
            {
                data.entity.Visible = true;
            }
        }
        else
        {
            WingData data = new WingData();
            data.id = id;
            data.scale = scale;
            data.y_offset = yOffset;
            WING_CONFIG conf = UEDataUtil.GetWingConfig((uint)id);
            if (conf == null)
            {
                return;
            }

            string path = UEGlobal.GetDataMan().GetPathByID(conf.file_model);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            // When UI model loading for wings is not allowed, the entry is still stored but with a
            // null entity, so later calls for this id show nothing.
            if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.WING))
            {
                data.entity = (UEActorEntity)BelraVexRoot.Scene.AddActor(path);
                // The callback is set before Load so that load completion reaches
                // OnWingModelLoaded.
                data.entity.OnLoadResource = OnWingModelLoaded;
                data.entity.Load();
            }
            WingEntityDict[data.id] = data;

        }

    }

    override protected void Tick()
    {
        base.Tick();
        // Finishing runs only once the current wing has an actor and a load completed since the
        // last Tick.
        if (WingEntityDict.ContainsKey(mID))
        {
            if (WingEntityDict[mID].entity != null && IsResReady&& waitForModelLoaded)
            {
                waitForModelLoaded = false;
                if (Parent != null)
                {
                    UEMonoTools.SetChildIdentity(Parent.gameObject, mTransform.gameObject, true);
                }
                OnWingLoaded();
            }
        }
    }
    /// <summary>
    /// Ignores loads of other types and partial loads. It then scans the wing list for the entry
    /// whose model path equals the loaded path. The scan stops at the first listed entry whose
    /// config or path is missing.
    /// </summary>
    private void OnWingModelLoaded(UEEntityMessageParam param)
    {
        if(!WingEntityDict.ContainsKey(mID))
        {
            return;
        }
        if (param.LoadType == UEMODEL_TYPE.ENTITY)
        {
            if (!param.IsAllLoaded)
            {
                return;
            }
            var Data = UIDataUtil.GetLstWing();
            for (int i = 0; i < Data.Count; ++i)
            {
                WING_CONFIG conf = UEDataUtil.GetWingConfig(Data[i].tid);
                if (conf == null)
                {
                    return;
                }
                string path = UEGlobal.GetDataMan().GetPathByID(conf.file_model);
                if (string.IsNullOrEmpty(path))
                {
                    return;
                }
                if (path.Equals(param.Path))
                {
                    int id = (int)Data[i].tid;
                    // The indexer requires the matched id to be cached and throws
                    // KeyNotFoundException otherwise.
                    var data = WingEntityDict[id];
                    data.entity.Parent = mTransform;
                    var scaleData = WingEntityDict[id];
                    //缩放设置
                    float fScale = 130.0f;
                    // Uniform scale is 130 times the stored factor. For example, a factor of 0.5
                    // gives 65 on each axis.
                    data.entity.Scale = new Vector3(fScale * WingEntityDict[id].scale, fScale * WingEntityDict[id].scale, fScale * WingEntityDict[id].scale);
                    //偏移
                    var offset = WingEntityDict[id];
                    // Only height is offset; X and Z stay at the root's origin.
                    data.entity.LocalPosition = new Vector3(0,WingEntityDict[id].y_offset,0);
                    PlayWingAction(id);
                    IsResReady = true;
                    waitForModelLoaded = true;
                    break;
                }
            }
          

          

        }
    }

    protected virtual void OnWingLoaded() 
    {
        SetRotateOnDrag();
    }

    void PlayWingAction(int id)
    {

        UEActionParam param = new UEActionParam(UEGlobal.GetActionNames().GetWingAct(WING_ACTION.WINGACT_SHOW));
        // The show animation starts from its beginning at normal speed without forcing a restart.
        param.playTime = 0;
        param.restart = false;
        param.clipTime = 0.0f;
        param.playSpeed = 1.0f;
        WingEntityDict[id].entity.PlayAction(param);
    }

    public void SetRotateOnDrag()
    {
        // Strips MeshColliders under this dialog so that only RotateCollider receives the drag
        // input.
        UEMonoTools.RemoveComponentsInChildren<MeshCollider>(gameObject, false, true);
        if (RotateCollider != null)
        {
            if (RotateCollider.GetComponent<BoxCollider>() == null)
            {
                // A missing BoxCollider is logged, but the spin component is attached anyway.
                UELogMan.LogError("_rotateCollider.GetComponent<BoxCollider>() == null", LoggerFile.LF_DEFAULT);
            }
            if (RotateCollider != null)
            {
                SpinWithMouse spin = UEMonoTools.GetOrAddComponent<SpinWithMouse>(RotateCollider);
                spin.target = mTransform;
            }
        }
    }

    public override void OnShow()
    {
        if (WingEntityDict.ContainsKey(mID))
        {
            var data = WingEntityDict[mID];
            if (data.entity != null)
            {
                WingEntityDict[mID].entity.Visible = true;
            }
        }
        base.OnShow();
    }

    public override void OnHide()
    {
        if (WingEntityDict.ContainsKey(mID))
        {
            var data = WingEntityDict[mID];
            if (data.entity != null)
            {
                WingEntityDict[mID].entity.Visible = false;
            }
        }
        base.OnHide();
    }

    public override void Close()
    {
        base.Close();
        var list = WingEntityDict;
        foreach (var kl in list)
        {
            var v = kl.Value;
            if (v.entity != null)
            {
                // Actors are removed from the scene before the cache is cleared, so no actor is
                // left without an owner.
                BelraVexRoot.Scene.DelEntity(list[kl.Key].entity);
            }
        }
        WingEntityDict.Clear();
        if (mTransform != null)
        {
            // Once the root is destroyed and set to null, only OnInit creates a new one.
            UEMonoTools.Destroy(mTransform.gameObject, false);
            mTransform = null;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        WingEntityDict = null;
    }
}
