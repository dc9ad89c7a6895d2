/*
 * Manages projected character shadows as a lazily created singleton: an orthographic camera fitted
 * to the main camera's view renders registered casters on layer 10 into a render texture. `Tick`
 * drives the work each frame. It drops casters that are gone, invisible or beyond 20 m, and moves
 * the remaining ones onto layer 10 with their old layer saved. It rebuilds a combined receiver
 * mesh near the tracked position when needed, fits and renders the shadow camera, then restores
 * the saved layers. `SetShadowLv` must run, normally through `OnEnterScene`, before realtime
 * levels have a camera, texture and mesh object. Pooled shadow planes follow their casters, and a
 * bounded number of unbound planes are kept hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    public class UEShadowManager
    {
        /// <summary>
        /// Declaration order matters: the code compares levels with `&gt;=` and `!= 0`, so
        /// `CIRCLE_ALL` is the only level without a shadow camera and texture.
        /// </summary>
        public enum ShadowLv
        {
            CIRCLE_ALL,
            HOST_REALTIME_OTHER_CIRCLE,
            REALTIME_ALL
        }

        /// <summary>
        /// One entry per registered caster. `AddShadowCaster` keeps it free of duplicates, and
        /// `Tick` prunes entries whose caster is gone.
        /// </summary>
        public List<ShadowData> _shadowData = new List<ShadowData>();

        /// <summary>
        /// Planes bound to a caster follow it each tick. Unbound ones count as free and are either
        /// hidden or destroyed by `TickShadowPlanePool`.
        /// </summary>
        public List<ShadowPlaneData> _shadowPlanePool = new List<ShadowPlaneData>();

        /// <summary>
        /// Compared against `SqrDistToCamera`, so no square root is taken per caster.
        /// </summary>
        public const float SHOW_SHADOW_RADIUS_SQR = 400f;//20M

        private static UEShadowManager instance;

        /// <summary>
        /// Filled in the constructor to map clip-space coordinates from -1..1 to 0..1 on each axis,
        /// e.g. x = -1 gives 0.5·(-1) + 0.5 = 0 and x = 1 gives 1.
        /// </summary>
        public Matrix4x4 BiasMatrix;

        private GameObject _shadowPrefab;

        /// <summary>
        /// Upper bound on unbound planes kept hidden in the pool. Any extra unbound planes are
        /// destroyed.
        /// </summary>
        private int shadowPlanePoolMaxCount = 30;

        private Transform _shadowRoot;

        private UEShadowManager.ShadowLv shadowLvl;

        private Camera _shadowCam;

        private Camera _shadowCam2;

        private RenderTexture _shadowRt;

        /// <summary>
        /// Texture edge used for `HOST_REALTIME_OTHER_CIRCLE`. Every other level uses
        /// `realTimeTexSize_high`.
        /// </summary>
        private int realTimeTexSize_low = 512;

        private int realTimeTexSize_high = 2048;

        private bool _shadowEnable;

        private Mesh receiverMesh;

        private MeshFilter shadowMeshFilter;

        private MeshRenderer shadowMeshRenderer;

        private GameObject shadowMeshObj;

        /// <summary>
        /// The tracked position may drift this far horizontally from `lastCreateMeshPos` before the
        /// receiver mesh is rebuilt.
        /// </summary>
        private float createMeshDistance = 10f;

        private Vector3 lastCreateMeshPos = Vector3.zero;

        /// <summary>
        /// Built from the scene's X/Y Euler angles in `OnEnterScene` and copied onto the shadow
        /// camera's rotation.
        /// </summary>
        private Quaternion sunDir;

        private List<Material> shadowReceiverMaterials = null;

        private Material _projectorMaterial;

        private Shader shadowRenderShader;

        private Shader shadowSecondRenderShader;

        /// <summary>
        /// Full size of the query box centred on `shadowRegionPos`, i.e. ±20 horizontally and ±2.5
        /// vertically.
        /// </summary>
        private Vector3 shadowRegionSize = new Vector3(40f, 5f, 40f);

        private Vector3 shadowRegionPos = Vector3.zero;

        /// <summary>
        /// Reused every tick to collect entries for removal after the scan, so `_shadowData` is
        /// never modified while it is being indexed.
        /// </summary>
        private List<UEShadowManager.ShadowData> deleteData = new List<UEShadowManager.ShadowData>();

        /// <summary>
        /// Lifts each pooled plane 0.02 above its caster's position.
        /// </summary>
        private Vector3 offset = new Vector3(0f, 0.02f, 0f);

        private List<CombineInstance> mCombineInstances = new List<CombineInstance>();

        /// <summary>
        /// Starts at the highest level, resolves the shaders, and starts an asynchronous prefab
        /// load, so `_shadowPrefab` stays null until the callback arrives.
        /// </summary>
        public UEShadowManager()
        {
            this.shadowLvl = UEShadowManager.ShadowLv.REALTIME_ALL;
            this.shadowRenderShader = UEMacroConf.GetShader("shader&Shadow&ShadowRender");
            this.shadowSecondRenderShader = UEMacroConf.GetShader("shader&Shadow&ShadowRenderSecond");
            this._projectorMaterial = new Material(UEMacroConf.GetShader("shader&Shadow&ShaderForShadowReceiver"));
            LoadShadowPlaneRes("Effect&Program&Prefabs&Shadow");
            BiasMatrix = new Matrix4x4();
            BiasMatrix.SetRow(0, new Vector4(0.5f, 0, 0, 0.5f));
            BiasMatrix.SetRow(1, new Vector4(0, 0.5f, 0, 0.5f));
            BiasMatrix.SetRow(2, new Vector4(0, 0, 0.5f, 0.5f));
            BiasMatrix.SetRow(3, new Vector4(0, 0, 0, 1));
        }
        /// <summary>
        /// Lazily creates the single shared instance on first call and returns it on every later
        /// call.
        /// </summary>
        public static UEShadowManager GetInstance()
        {
            if (instance == null) {
                instance = new UEShadowManager();
            }
            return instance;
        }
        public UEShadowManager.ShadowLv GetShadowLv()
        {
            return this.shadowLvl;
        }
        /// <summary>
        /// Recreates the receiver material on demand, which is what makes it usable again after
        /// `OnLeaveScene` has destroyed it.
        /// </summary>
        public Material ProjectorMaterial {
            get {
                if (null == _projectorMaterial) {
                    shadowRenderShader = UEMacroConf.GetShader("shader&Shadow&ShadowRender");
                    _projectorMaterial = new Material(UEMacroConf.GetShader("shader&Shadow&ShaderForShadowReceiver"));
                }
                return _projectorMaterial;
            }
        }

        /// <summary>
        /// Takes the field by `ref` so the caller's reference is nulled along with the destroyed
        /// texture.
        /// </summary>
        public void DestroyShadowRt(ref RenderTexture shadowRt)
        {
            if (null != shadowRt)
            {
                shadowRt.DiscardContents();
                UnityEngine.Object.Destroy(shadowRt);
                shadowRt = null;
            }
        }
        /// <summary>
        /// Creates or updates the render texture and camera pair. The texture is recreated when its
        /// width no longer matches the current level, e.g. a 2048 texture after switching to
        /// `HOST_REALTIME_OTHER_CIRCLE`, which wants 512.
        /// </summary>
        private void CreateShadowCamAndRt(ref RenderTexture shadowRt, ref Camera shadowCam, bool isBase)
        {
            int shadowTexsize = shadowLvl == UEShadowManager.ShadowLv.HOST_REALTIME_OTHER_CIRCLE ? realTimeTexSize_low : realTimeTexSize_high;
            if (null != shadowRt && shadowRt.width != shadowTexsize)
            {
                UnityEngine.Object.Destroy(shadowRt);
                shadowRt = null;
            }
            if (null == shadowRt)
            {
                // A single-channel format is enough for the shadow mask. If the device lacks R8 it
                // falls back to the default format.
                RenderTextureFormat rtFormat = RenderTextureFormat.R8;
                if (!SystemInfo.SupportsRenderTextureFormat(rtFormat))
                {
                    rtFormat = RenderTextureFormat.Default;
                }
                shadowRt = new RenderTexture(shadowTexsize, shadowTexsize, 0, rtFormat);
                shadowRt.useMipMap = false;
                shadowRt.name = "ShadowRt";
            }
            if (null == shadowCam)
            {
                GameObject go = UEMonoTools.NewGameObject();
                go.name = "ShadowCam";
                shadowCam = go.AddComponent<Camera>();
                // Kept disabled so it renders only when `Tick` calls `Render()` explicitly.
                shadowCam.enabled = false;
                shadowCam.orthographic = true;
                // The base camera clears to white before drawing, while a non-base camera draws
                // over existing contents without clearing.
                shadowCam.clearFlags = isBase ? CameraClearFlags.SolidColor : CameraClearFlags.Nothing;
                shadowCam.backgroundColor = Color.white;
                // Sees only layer 10 (mask 1024), which is the layer `Tick` temporarily moves
                // casters onto.
                shadowCam.cullingMask = 1 << 10;
                shadowCam.nearClipPlane = -25;
                shadowCam.farClipPlane = 25;
                shadowCam.aspect = 1f;
                shadowCam.depthTextureMode = DepthTextureMode.None;
                shadowCam.allowMSAA = false;
                shadowCam.allowHDR = false;
                shadowCam.useOcclusionCulling = false;
                shadowCam.SetReplacementShader(isBase ? shadowRenderShader : shadowSecondRenderShader, string.Empty);

                ShadowBlurCamera shadowBlurCamera = go.AddComponent<ShadowBlurCamera>();
                shadowBlurCamera._shadowManager = this;
                shadowBlurCamera.isBase = isBase;
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            if (null != shadowCam)
            {
                // Runs on every call, not just at creation, so a new `sunDir` from `OnEnterScene`
                // reaches an existing camera.
                shadowCam.transform.rotation = sunDir;
            }
            if (null != shadowRt && null != shadowCam)
            {
                shadowCam.targetTexture = shadowRt;
            }
        }
        /// <summary>
        /// Every level change calls `ResetData` first, dropping all registered casters and
        /// restoring their layers, so callers must register casters again afterwards.
        /// </summary>
        public void SetShadowLv(UEShadowManager.ShadowLv lv)
        {
            shadowLvl = lv;
            ResetData();
            if (null == _shadowRoot)
            {
                GameObject go = UEMonoTools.NewGameObject();
                go.name = "ShadowRoot";
                _shadowRoot = go.transform;
                _shadowRoot.position = Vector3.zero;
                _shadowRoot.rotation = Quaternion.identity;
                _shadowRoot.localScale = Vector3.one;
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            // Realtime levels need the camera, texture and an initially inactive mesh object; only
            // `SetShadowReceiverObjMaterial` activates that object.
            if (shadowLvl >= UEShadowManager.ShadowLv.HOST_REALTIME_OTHER_CIRCLE)
            {
                CreateShadowCamAndRt(ref _shadowRt, ref _shadowCam, true);
                if(shadowMeshFilter == null || shadowMeshRenderer== null)
                {
                    shadowMeshObj = UEMonoTools.NewGameObject();
                    shadowMeshObj.name = "ShadowMesh";
                    shadowMeshFilter = shadowMeshObj.AddComponent<MeshFilter>();
                    shadowMeshRenderer = shadowMeshObj.AddComponent<MeshRenderer>();
                    shadowMeshObj.SetActive(false);
                    UnityEngine.Object.DontDestroyOnLoad(shadowMeshObj);
                }
                //简单避免 meshrenderer 裁剪
                if (shadowMeshRenderer != null)
                    shadowMeshRenderer.transform.position = -Vector3.Normalize(_shadowCam.transform.forward) * 0.01f;
            }
            else
            {
                // Dropping to `CIRCLE_ALL` releases the texture but keeps the camera and the mesh
                // object.
                DestroyShadowRt(ref _shadowRt);
                if (null != receiverMesh) receiverMesh.Clear();

            }
            return;
        }
        /// <summary>
        /// Only requests the asset while no prefab is stored; the result arrives later through
        /// `OnLoadShadowPlaneRes`.
        /// </summary>
        public void LoadShadowPlaneRes(string respath)
        {
            if (null == _shadowPrefab) {
                BelraVexRoot.ResMgr.GetAsset(respath, OnLoadShadowPlaneRes, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
            }
        }
        private void OnLoadShadowPlaneRes(string resName, object res)
        {
            if (null != res)
            {
                _shadowPrefab = (res as GameObject);
            }
        }
        /// <summary>
        /// Disabling releases all casters at once; enabling alone registers nothing.
        /// </summary>
        public void SetShadowEnable(bool enable)
        {
            _shadowEnable = enable;
            if (!_shadowEnable)
            {
                ResetData();
            }
        }
        /// <summary>
        /// Reapplies the current level so the camera picks up the new sun rotation, which also
        /// clears every registered caster.
        /// </summary>
        public void OnEnterScene(float shadowRotationX, float shadowRotationY, bool enableShadow)
        {
            Quaternion dir = new Quaternion();
            dir.eulerAngles = new Vector3(shadowRotationX, shadowRotationY, 0.0f);
            sunDir = dir;

            _shadowEnable = enableShadow;
            SetShadowLv(shadowLvl);
        }
        /// <summary>
        /// Iterates backwards so `RemoveAt` never skips the next element. Unbound planes are
        /// counted as found, e.g. with 35 unbound planes the first 30 reached from the end are
        /// hidden and the remaining 5 are destroyed.
        /// </summary>
        private void TickShadowPlanePool()
        {
            int num = 0;
            for (int i = _shadowPlanePool.Count - 1; i >= 0; i--)
            {
                if (_shadowPlanePool[i] == null)
                {
                    UELogMan.LogError("_shadowPlanePool has null cell ? i = " + i, LoggerFile.LF_DEFAULT);
                    _shadowPlanePool.RemoveAt(i);
                }
                else if (null == _shadowPlanePool[i].plane)
                {
                    // Entries with a null plane are logged but stay in the pool; `IsFree` reports
                    // them as not free.
                    UELogMan.LogError("_shadowPlanePool has null plane ? i = " + i, LoggerFile.LF_DEFAULT);
                }
                else
                {
                    if (_shadowPlanePool[i].shadowCaster != null)
                    {
                        _shadowPlanePool[i].SetPos(_shadowPlanePool[i].shadowCaster.Position + offset);
                    }
                    else
                    {
                        if ((num + 1) > shadowPlanePoolMaxCount)
                        {
                            _shadowPlanePool[i].Destroy();
                            _shadowPlanePool.RemoveAt(i);
                        }
                        else
                        {
                            num++;
                            _shadowPlanePool[i].SetVisible(false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first free plane after making it visible, otherwise instantiates a new one
        /// under the shadow root. It returns null while the prefab has not loaded. The returned
        /// entry has no caster, so it still counts as free until the caller assigns one.
        /// </summary>
        private UEShadowManager.ShadowPlaneData GetFreeShadowPlane()
        {
            for (int shadowIdx = 0; shadowIdx < _shadowPlanePool.Count; shadowIdx++)
            {
                if (_shadowPlanePool[shadowIdx] != null && _shadowPlanePool[shadowIdx].IsFree())
                {
                    _shadowPlanePool[shadowIdx].SetVisible(true);
                    return _shadowPlanePool[shadowIdx];
                }
            }
            if (null != _shadowPrefab)
            {
                UEShadowManager.ShadowPlaneData data = new UEShadowManager.ShadowPlaneData();
                data.plane = (UEMonoTools.Instantiate(_shadowPrefab) as GameObject);
                data.plane.transform.parent = _shadowRoot;
                data.plane.name = "shadowPlane";
                _shadowPlanePool.Add(data);
                return data;
            }
            return null;
        }
        private void HandleCircle_all(UEShadowManager.ShadowData curShadowData)
        {
      
        }
        /// <summary>
        /// Per-frame entry point. `pos` centres the receiver region, and `shadowLevel` is cast to
        /// `ShadowLv`. A level change while enabled resets all casters before this tick's scan, so
        /// that scan sees an empty list.
        /// </summary>
        public void Tick(UnityEngine.Vector3 pos, int shadowLevel)
        {
            this.shadowRegionPos = pos;
            if (_shadowEnable && shadowLevel != (int)this.shadowLvl)
            {
                SetShadowLv((UEShadowManager.ShadowLv)shadowLevel);
            }
            if (_shadowEnable)
            {
                deleteData.Clear();
                if (shadowLvl >= UEShadowManager.ShadowLv.HOST_REALTIME_OTHER_CIRCLE && null != _shadowCam)
                {
                    UEScene scene = BelraVexRoot.Scene;
                    _shadowCam.transform.rotation = sunDir;
                }
                // Sets the far distance for the camera fit. Only `REALTIME_ALL` overwrites it,
                // with the distance of the last player caster in the list.
                float minShadowCasterDist = 10f;
                for (int i = 0; i < _shadowData.Count; i++)
                {
                    UEShadowManager.ShadowData shadowData = _shadowData[i];
                    if (null == shadowData || null == shadowData._shadowCaster)
                    {
                        deleteData.Add(shadowData);
                        continue;
                    }
                    UEActorEntity actorEntity = shadowData._shadowCaster;
                    // Casters past the 20 m radius are unregistered, not just skipped, so they
                    // must be added again if they come back into range.
                    if (null == actorEntity || null == actorEntity.GameObject || !actorEntity.Visible || actorEntity.SqrDistToCamera > UEShadowManager.SHOW_SHADOW_RADIUS_SQR)
                    {
                        deleteData.Add(shadowData);
                        continue;
                    }
                    switch(shadowLvl)
                    {
                        case ShadowLv.CIRCLE_ALL:
                            {
                                HandleCircle_all(shadowData);
                                continue;
                            }
                        case ShadowLv.HOST_REALTIME_OTHER_CIRCLE:
                            {
                                if (actorEntity.EntityType == (int)UEActorType.ACTOR_PLAYER)
                                {
                                    if (null == _shadowCam || null == _shadowRt)
                                    {
                                        // A `lastLayer` of -1 marks that nothing was moved, so the
                                        // restore loop and `OnDestroy` leave the caster's layer
                                        // alone.
                                        shadowData.lastLayer = -1;
                                        continue;
                                    }
                                    // Saves the current layer before switching to layer 10, which
                                    // is the only layer the shadow camera renders.
                                    shadowData.lastLayer = actorEntity.Layer;
                                    actorEntity.SetRenderLayer(10, "Wing");
                                }
                                else
                                {
                                    HandleCircle_all(shadowData);
                                }
                                break;
                            }
                        case ShadowLv.REALTIME_ALL:
                            {
                                if (null == _shadowCam || null == _shadowRt)
                                {
                                    shadowData.lastLayer = -1;
                                    continue;
                                }
                                if (actorEntity.EntityType == (int)UEActorType.ACTOR_PLAYER)
                                {
                                    minShadowCasterDist = Mathf.Sqrt(actorEntity.SqrDistToCamera);
                                }
                                shadowData.lastLayer = actorEntity.Layer;
                                actorEntity.SetRenderLayer(10, "Wing");
                                break;
                            }
                    }
                }
                // Removal happens after the scan, and `OnDestroy` restores any saved layer and
                // frees the bound plane.
                for (int i = 0; i < deleteData.Count; i++)
                {
                    _shadowData.Remove(deleteData[i]);
                    if (null != deleteData[i])
                        deleteData[i].OnDestroy();
                }
                // With no casters left, one render still runs, so the base camera clears the
                // texture to white and nothing from the previous frame remains.
                if (_shadowData.Count == 0 && null != _shadowCam && null != _shadowRt)
                {
                    _shadowCam.Render();
                }
                if (shadowLvl != 0 && _shadowData.Count > 0)
                {
                    // A zero `shadowRegionPos` counts as no movement. The rebuild also triggers
                    // for an empty mesh, so a region with no receivers is queried again on every
                    // tick.
                    float moveDistance = shadowRegionPos == Vector3.zero ? 0 : UEMathUtil.MagnitudeH(shadowRegionPos - lastCreateMeshPos);
                    if (receiverMesh == null || moveDistance > createMeshDistance || receiverMesh.vertexCount == 0 || UEShadowReceiverMan.isShadowReceiverChanged)
                    {
                        CreateMeshForShadow();
                    }
                    Camera mainCamera = BelraVexRoot.UECamera.Camera;
                    // Converts the main camera's vertical field of view into tangents, e.g. 60°
                    // gives tan 30° ≈ 0.577, and with a 16:9 aspect the horizontal tangent is ≈
                    // 1.026.
                    float tanHalfVFOV = Mathf.Tan(mainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
                    float tanHalfHFOV = tanHalfVFOV * mainCamera.aspect;
                    Matrix4x4 mainCameraToWorld = mainCamera.transform.localToWorldMatrix;

                    // The fitted depth range grows with the player's distance, e.g. 12 m gives a
                    // far distance of 16, while 5 m or no player gives 10.
                    CalculateBoxBoundShadowCamera(0.1f, minShadowCasterDist > 7f ? (4f + minShadowCasterDist) : 10f, tanHalfVFOV, tanHalfHFOV, mainCameraToWorld, _shadowCam, true);

                    // Replacement shader is set again before each render, so the base shader is
                    // used even if it was changed elsewhere.
                    _shadowCam.SetReplacementShader(shadowRenderShader, string.Empty);

                    _shadowCam.Render();
                    // Restores the layer saved during the scan, now that the render has captured
                    // the casters on layer 10, and resets the marker to -1.
                    if (shadowLvl == UEShadowManager.ShadowLv.REALTIME_ALL || shadowLvl == UEShadowManager.ShadowLv.HOST_REALTIME_OTHER_CIRCLE)
                    {
                        for (int i = 0; i < _shadowData.Count; i++)
                        {
                            UEShadowManager.ShadowData shadowData = _shadowData[i];
                            if (shadowData.lastLayer < 0)
                                continue;
                            if (null == shadowData._shadowCaster || null == shadowData._shadowCaster)
                                continue;
                            shadowData._shadowCaster.SetRenderLayer(shadowData.lastLayer, "Wing");
                            shadowData.lastLayer = -1;
                        }
                    }
                }
            }
            TickShadowPlanePool();
        }
        /// <summary>
        /// Fits the camera around a sphere. `splitCenter` lies on the view's centre ray where its
        /// projection onto the bottom-left corner ray equals that of the corner points' midpoint.
        /// The radius is the distance from that centre to the near corner and sets both the
        /// orthographic size and the clip range.
        /// </summary>
        private void CalculateCircleBoundShadowCamera(float near, float far, Camera shadowCam)
        {
            Camera mCamera = BelraVexRoot.UECamera.Camera;
            Vector3 nearPoint = mCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, near));
            Vector3 farPoint = mCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, far));
            Vector3 nearConnerDir;
            Vector3 farConnerDir;
            {
                Vector3 nearConner = mCamera.ViewportToWorldPoint(new Vector3(0, 0, near));
                Vector3 farConner = mCamera.ViewportToWorldPoint(new Vector3(0, 0, far));
                nearConnerDir = (farPoint - nearPoint).normalized;
                farConnerDir = (farConner - nearConner).normalized;
                Vector3 farCenter = (nearConner + farConner) * 0.5f;
                float length = (Vector3.Dot(farCenter, farConnerDir) - Vector3.Dot(nearPoint, farConnerDir)) / Vector3.Dot(nearConnerDir, farConnerDir);
                Vector3 splitCenter = nearPoint + nearConnerDir * length;

                float radius = (nearConner - splitCenter).magnitude;
                shadowCam.transform.position = splitCenter;
                shadowCam.orthographicSize = radius;
                shadowCam.nearClipPlane = -radius - 5;
                shadowCam.farClipPlane = radius;
            }
        }
        /// <summary>
        /// Fits the shadow camera's box around the main camera's view between `near` and `far`. It
        /// transforms those 8 corner points into shadow-camera space, takes their min and max, and
        /// centres the camera on that box.
        /// </summary>
        private void CalculateBoxBoundShadowCamera(float near, float far, float tanHalfVFOV, float tanHalfHFOV, Matrix4x4 mainCameraToWorld, Camera shadowCam, bool second)
        {
            float nearTanHalfHFOV = near * tanHalfHFOV;
            float farTanHalfHFOV = far * tanHalfHFOV;
            float nearTanHalfVFOV = near * tanHalfVFOV;
            float farTanHalfVFOV = far * tanHalfVFOV;

            Matrix4x4 cameraToShadowCameraMatrix = shadowCam.transform.worldToLocalMatrix * mainCameraToWorld;
            Vector3 min = Vector3.one * 10000.0f;
            Vector3 max = Vector3.one * 0.01f;

            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 4; ++j)
                {
                    // Bit 0 of `j` picks the x sign and bit 1 picks the y sign, covering all four
                    // corners per slice.
                    int nearOrFar = (j & 1) == 0 ? -1 : 1;
                    int topOrBottom = ((j & 2) == 0) ? -1 : 1;

                    float cornerHalfWidth = i == 0 ? nearTanHalfHFOV : farTanHalfHFOV;
                    float cornerHalfHeight = i == 0 ? nearTanHalfVFOV : farTanHalfVFOV;
                    Vector3 cornerInCamera = new Vector3(cornerHalfWidth * nearOrFar, cornerHalfHeight * topOrBottom, i == 0 ? near : far);
                    Vector3 cornerInShadowCamera = cameraToShadowCameraMatrix.MultiplyPoint3x4(cornerInCamera);
                    max = Vector3.Max(max, cornerInShadowCamera);
                    min = Vector3.Min(min, cornerInShadowCamera);
                }
            }
            // This local `offset` is the box's extent, separate from the field of the same name.
            Vector3 offset = max - min;
            shadowCam.transform.position = shadowCam.transform.localToWorldMatrix.MultiplyPoint3x4((min + max) * 0.5f);

            // Orthographic size is half the larger side, e.g. an extent of 12 × 8 gives 6. Depth
            // extent 20 gives clip planes -14 and 13 around the new centre.
            shadowCam.orthographicSize = Mathf.Max(offset.x, offset.y) * 0.5f;
            shadowCam.nearClipPlane = -offset.z * 0.5f - 4;
            shadowCam.farClipPlane = offset.z * 0.5f + 3;
        }
        /// <summary>
        /// Returns null until a realtime level has created the texture, and again after a drop to
        /// `CIRCLE_ALL`.
        /// </summary>
        public RenderTexture GetShadowRT()
        {
            return _shadowRt;
        }
        /// <summary>
        /// Ignores a caster that is already registered. Entries added here are only picked up by
        /// the next `Tick`.
        /// </summary>
        public void AddShadowCaster(UEActorEntity caster)
        {
            for (int i = 0; i < _shadowData.Count; ++i)
            {
                if (null != _shadowData[i] && _shadowData[i]._shadowCaster == caster)
                {
                    return;
                }
            }
            UEShadowManager.ShadowData item = new UEShadowManager.ShadowData();
            item._shadowCaster = caster;
            _shadowData.Add(item);
        }
        /// <summary>
        /// Only releases the entry. Its caster becomes null, so the next `Tick` removes it from the
        /// list.
        /// </summary>
        public void RemoveShadowCaster(UEActorEntity caster)
        {
            for (int i = 0; i < _shadowData.Count; ++i)
            {
                if (null != _shadowData[i] && _shadowData[i]._shadowCaster == caster)
                {
                    _shadowData[i].OnDestroy();
                    return;
                }
            }
        }
        /// <summary>
        /// Restores layers and unbinds planes for every entry before clearing. It also empties the
        /// receiver mesh so the next `Tick` rebuilds it.
        /// </summary>
        private void ResetData()
        {
            for (int i = 0; i < _shadowData.Count; i++)
            {
                if (null != _shadowData[i])
                    _shadowData[i].OnDestroy();
            }
            _shadowData.Clear();
            if (null != receiverMesh) receiverMesh.Clear();
        }
        /// <summary>
        /// Reads through `ProjectorMaterial` before destroying, so a missing material is created
        /// and then destroyed. Later reads lazily create a new one.
        /// </summary>
        public void OnLeaveScene()
        {
            UEGameObjectUtil.Destroy(ProjectorMaterial, false);
            _projectorMaterial = null;
            ResetData();
            _shadowEnable = false;
        }
        /// <summary>
        /// Combines every receiver mesh inside the 40 × 5 × 40 box around `shadowRegionPos` into
        /// one world-space mesh. It records the position it was built at, which `Tick` uses to
        /// measure movement.
        /// </summary>
        private bool CreateMeshForShadow()
        {
            if (!_shadowEnable)
            {
                return false;
            }
            mCombineInstances.Clear();
            // 获取区域内的ShadowReceiver
            List<BelraVex.UEShadowReceiver> shadowReceiver = BelraVex.UEShadowReceiverMan.GetShadowReceiverMesh(new Bounds(shadowRegionPos, shadowRegionSize));
            if (shadowReceiver != null && null != _shadowCam)
            {
                Quaternion rotation = new Quaternion();
                rotation.eulerAngles = new Vector3(-90.0f, 0.0f, 0.0f);
                Matrix4x4 mat2 = new Matrix4x4();
                mat2.SetTRS(new Vector3(0, 0, 0), rotation, new Vector3(1f, 1f, 1f));
                for (int i = 0; i < shadowReceiver.Count; i++) // 将ReceiverMesh根据位置、旋转、缩放转到世界空间
                {
                    UEShadowReceiver receiver = shadowReceiver[i];
                    CombineInstance ci = new CombineInstance();
                    Mesh mesh = receiver.GetMesh();
                    if (mesh == null)
                        continue;
                    ci.mesh = mesh;
                    // Skinned receivers get an extra -90° X rotation applied before their
                    // local-to-world transform.
                    if (receiver.isSkinRender())
                    {
                        ci.transform = receiver.transform.localToWorldMatrix * mat2;
                    }
                    else
                    {
                        ci.transform = receiver.transform.localToWorldMatrix;
                    }
                    mCombineInstances.Add(ci);
                }
            }
            if (null != receiverMesh)
            {
                receiverMesh.Clear();
            }
            else
            {
                // Created once and kept across scene loads; later rebuilds clear and refill the
                // same mesh.
                receiverMesh = new Mesh();
                UnityEngine.Object.DontDestroyOnLoad(receiverMesh);
            }
            receiverMesh.CombineMeshes(mCombineInstances.ToArray());
            lastCreateMeshPos = shadowRegionPos;
            shadowMeshFilter.mesh = receiverMesh;
            return true;
        }
        /// <summary>
        /// Only this method activates the mesh object created inactive by `SetShadowLv`. Until then
        /// the combined receiver mesh is not drawn.
        /// </summary>
        public void SetShadowReceiverObjMaterial()
        {
            if (shadowMeshRenderer == null)
                return;
            shadowMeshRenderer.sharedMaterial = ProjectorMaterial;
            if (!shadowMeshObj.activeSelf)
            {
                shadowMeshObj.SetActive(true);
                shadowMeshRenderer.gameObject.SetActive(true);
            }
        }
        public void SetShadowReceiverMaterials(List<Material> matList)
        {
            // Stores the caller's list reference as is, so later changes the caller makes to that
            // list show through `GetShadowReceiverMaterials`.
            shadowReceiverMaterials = matList;
        }
        public List<Material> GetShadowReceiverMaterials()
        {
            return shadowReceiverMaterials;
        }
        /// <summary>
        /// Pairs one caster with its optional pooled plane and the layer saved while the caster
        /// sits on layer 10, where -1 means none is saved.
        /// </summary>
        public class ShadowData
        {
            public UEActorEntity _shadowCaster;
            public UEShadowManager.ShadowPlaneData _shadowPlaneObj;
            public int lastLayer = -1;

            /// <summary>
            /// Unbinding the plane makes it free for reuse or trimming. A saved layer is written
            /// back before the caster reference is dropped.
            /// </summary>
            public void OnDestroy()
            {
                if (null != _shadowPlaneObj)
                {
                    _shadowPlaneObj.shadowCaster = null;
                    _shadowPlaneObj = null;
                }
                if (lastLayer >= 0 && null != _shadowCaster && _shadowCaster != null)
                {
                    _shadowCaster.Layer = lastLayer;
                    lastLayer = -1;
                }
                _shadowCaster = null;
            }
        }
        public class ShadowPlaneData
        {
            public GameObject plane;

            public UEActorEntity shadowCaster;

            /// <summary>
            /// Destroys the plane's object and unbinds it, after which `IsFree` reports false.
            /// </summary>
            public void Destroy()
            {
                if (null != plane)
                {
                    UEMonoTools.Destroy(plane, false);
                    plane = null;
                }
                shadowCaster = null;
            }
            public bool IsFree()
            {
                return null != plane && null == shadowCaster;
            }
            public void SetPlaneScale(float scale)
            {
                plane.transform.localScale = Vector3.one * scale;
            }
            /// <summary>
            /// Skips `SetActive` when the plane's state in the hierarchy already matches.
            /// </summary>
            public void SetVisible(bool visible)
            {
                if (null != plane && plane.activeInHierarchy != visible)
                {
                    plane.SetActive(visible);
                }
            }
            public void SetPos(Vector3 pos)
            {
                if (null != plane)
                {
                    plane.transform.position = pos;
                }
            }
        }
    }
}
