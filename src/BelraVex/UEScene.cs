/*
 * Keeps the state of one loaded scene: per-type dictionaries of scene records and collision data
 * read from the scene's data assets, the terrain, dynamic buildings keyed by name, and region
 * validity overrides. A static list of scene effects is shared by every instance. Loading first
 * drops the old data, then reads the height map, the convex hulls and each record type. It then
 * builds a collider and a building entity for every dynamic object before the engine scene loads.
 * OnEnter sets the entered flag, which LoadScnDataAndCache checks to skip reloading the same
 * engine scene. Region queries, ground height, ray traces and path search all read these
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BelraVex
{
    /// <summary>
    /// The scene module: the engine scene of the current instance, the data read from the files
    /// of its "data" folder (terrain height map, colliders, paths, regions, spawns, dynamic
    /// buildings), its entities and effects. OnEnterScene is called once a scene has been entered.
    /// </summary>
    public class UEScene
    {
        /// <summary>
        /// These two asset names are fixed; record assets take their names from ScnDataType instead
        /// (see LoadRecords).
        /// </summary>
        public const string HEIGHTMAP_FILE = "heightmap";
        public const string CONVEX_FILE = "convex";

        public static bool IsDebug;

        /// <summary>
        /// Static, so it is shared across scene instances. UnLoadScene and Destroy only clear it;
        /// RemoveSceneEffect is the path that hands effects back to the effect manager.
        /// </summary>
        private static List<UEEffect> msLstSceneEffect = new List<UEEffect>();

        private UEScnEntityMan mEntityMan = new UEScnEntityMan();
        /// <summary>
        /// Records keyed by type, then by id. GetScnDataDict creates each inner dictionary on first
        /// request.
        /// </summary>
        private Dictionary<ScnDataType, Dictionary<uint, UEScnData>> mDicScnData = new Dictionary<ScnDataType, Dictionary<uint, UEScnData>>();
        /// <summary>
        /// CONVEX_HULL holds the colliders from the convex asset; DYN_CONVEX_DATA holds
        /// dynamic-object colliders keyed by the object id.
        /// </summary>
        private Dictionary<TERRAINDATA_TYPE, Dictionary<uint, UETerrData>> mDicTerrData = new Dictionary<TERRAINDATA_TYPE, Dictionary<uint, UETerrData>>();
        /// <summary>
        /// A null building name is stored under the empty string. A later object with the same name
        /// replaces the earlier entry here, though both buildings were added to the entity manager.
        /// </summary>
        private Dictionary<string, UEScnDynBuilding> mDicDynBuilding = new Dictionary<string, UEScnDynBuilding>();
        /// <summary>
        /// Region id to a validity that overrides the region's InitValid; cleared on every data
        /// unload.
        /// </summary>
        private Dictionary<uint, bool> mDicDynRegionValid = new Dictionary<uint, bool>();
        private UECollisionMan mCollisionMan = new UECollisionMan();
        /// <summary>
        /// Set only by OnEnter and reset by LoadLevel.
        /// </summary>
        private bool mLevelEntered;

        public Action OnEnterScene;

        public UEScene()
        {
            // Starts empty, so the path comparison in LoadScnDataAndCache is false before any
            // scene has loaded.
            ScenePath = string.Empty;
        }

        public string ScenePath { get; private set; }

        public UEScnEntityMan EntityMan { get { return mEntityMan; } }

        public UECollisionMan CollisioinMan { get { return mCollisionMan; } }

        public UETerrain Terrain { get; private set; }

        public UESky Sky { get; private set; }

        /// <summary>
        /// When set, OpenData passes every data asset's bytes to it before parsing.
        /// </summary>
        public DebugScnDataMd5 ScnDataMd5 { get; set; }

        #region entities and effects
        /// <summary>
        /// A new actor of the scene for the resource path; it loads when its owner calls Load.
        /// </summary>
        public UEActorEntity AddActor(string path)
        {
            UEActorEntity actor = new UEActorEntity();
            actor.PathName = path;
            actor.Scene = this;
            mEntityMan.Add(actor);
            return actor;
        }

        public void DelEntity(UEEntity entity)
        {
            if (entity == null)
            {
                return;
            }
            mEntityMan.Del(entity);
            entity.OnDestroy();
        }

        public UEEntity GetEntityByID(long id)
        {
            return mEntityMan.GetEntityByID(id);
        }

        /// <summary>
        /// Shows the effect of param at its position and rotation; it stays until removed.
        /// </summary>
        public static UEEffect AddSceneEffect(EffectParam param)
        {
            // Returns null and adds nothing when param or the effect manager is missing, or when
            // the effect fails to load.
            if (param == null || BelraVexRoot.EffectMan == null)
            {
                return null;
            }
            UEEffect effect = BelraVexRoot.EffectMan.LoadEffect(param.Name, param.EffectLv, LOADPRIORITY.NORMAL, param.StayType);
            if (effect == null)
            {
                return null;
            }
            effect.Reset(null);
            effect.Position = param.Position;
            effect.Rotation = param.Rotation;
            effect.Visible = true;
            // param gets the same instance that is returned, so either can later be passed to
            // RemoveSceneEffect.
            param.Effect = effect;
            msLstSceneEffect.Add(effect);
            return effect;
        }

        public static void RemoveSceneEffect(UEEffect effect)
        {
            // Only an effect still in the list goes back to the effect manager, so a second
            // removal of the same effect does nothing.
            if (effect == null || !msLstSceneEffect.Remove(effect))
            {
                return;
            }
            if (BelraVexRoot.EffectMan != null)
            {
                BelraVexRoot.EffectMan.CacheEffect(effect.PathName, effect.UseMask);
            }
        }
        #endregion

        #region loading
        /// <summary>
        /// Reads the scene's data, then loads its engine scene; OnEnterScene follows the load.
        /// </summary>
        public void LoadScene(ScnLoadParam param)
        {
            // Data is read before the level load starts, so records and buildings already exist
            // when the engine scene arrives.
            LoadScnData(param);
            LoadLevel(param.ScenePath);
        }

        /// <summary>
        /// Reads the scene's data again and keeps what is loaded of the engine scene when it is the
        /// same one.
        /// </summary>
        public void LoadScnDataAndCache(ScnLoadParam param)
        {
            // Computed before LoadScnData overwrites ScenePath. Example: scene "A" entered and
            // param.ScenePath "A" gives true, so OnEnter runs at once with no new engine load.
            bool samelevel = mLevelEntered && param.ScenePath == ScenePath;
            LoadScnData(param);
            if (samelevel)
            {
                OnEnter();
                return;
            }
            LoadLevel(param.ScenePath);
        }

        private void LoadLevel(string scenepath)
        {
            // Cleared at the start of a load, so LoadScnDataAndCache treats the scene as not
            // entered until OnEnter runs again.
            mLevelEntered = false;
            UEResourceMan resmgr = BelraVexRoot.ResMgrImp;
            // When LoadFromResource is off and the DLC manager holds the scene asset, that asset
            // manager loads it. Otherwise Unity loads it through SceneManager by file name without
            // extension.
            if (!BelraVexRoot.LoadFromResource && resmgr != null && resmgr.DLCMan.HasAsset(scenepath))
            {
                resmgr.DLCMan.SceneAssetMan.GetScene(scenepath, null);
                return;
            }
            SceneManager.LoadSceneAsync(BelraVexFileUtil.GetFileNameWithoutExtentByPathName(scenepath));
        }

        /// <summary>
        /// The data files of "Scene&City&city" are the assets "Scene&City&data&...": each holds
        /// a version, a count and its records, a record being its id and its own data.
        /// </summary>
        private void LoadScnData(ScnLoadParam param)
        {
            // Passing false destroys the old buildings too, since new ones are built below.
            UnLoadData(false);
            ScenePath = param.ScenePath;
            Sky = new UESky();
            // Data asset names are flat: '/' becomes NAME_SEPARATOR, and "data" plus a separator
            // is appended to the scene's directory.
            string folder = BelraVexFileUtil.GetPathByName(param.ScenePath, false).Replace('/', BelraVexFileUtil.NAME_SEPARATOR) + "data" + BelraVexFileUtil.NAME_SEPARATOR;

            UEBinaryFile fs = OpenData(folder + HEIGHTMAP_FILE);
            if (fs != null)
            {
                UETerrain terrain = new UETerrain();
                // On failure Terrain is left as it was after UnLoadData, which is null;
                // GetGroundHeight then returns pos.y. The reader is closed in both cases.
                if (terrain.Load(fs))
                {
                    Terrain = terrain;
                }
                fs.Close();
            }
            LoadTerrData(folder + CONVEX_FILE, TERRAINDATA_TYPE.CONVEX_HULL);
            // A missing asset only leaves that type's dictionary empty. Every type is read before
            // the dynamic object loop below.
            LoadRecords(folder, ScnDataType.SDT_BEZIER, param.DataSet);
            LoadRecords(folder, ScnDataType.SDT_REGION, param.DataSet);
            LoadRecords(folder, ScnDataType.SDT_MONSTER, param.DataSet);
            LoadRecords(folder, ScnDataType.SDT_SERVNPC, param.DataSet);
            LoadRecords(folder, ScnDataType.SDT_MINE, param.DataSet);
            LoadRecords(folder, ScnDataType.SDT_DYNOBJ, param.DataSet);
            LoadRecords(folder, ScnDataType.SDT_ROUTING, param.DataSet);

            // Runs after all records, so each dynamic object that passed the data set filter gets
            // a collider and a building.
            Dictionary<uint, UEScnData> dynobjs = GetScnDataDict(ScnDataType.SDT_DYNOBJ);
            foreach (KeyValuePair<uint, UEScnData> pair in dynobjs)
            {
                UEScnDataDynamicObj obj = (UEScnDataDynamicObj)pair.Value;
                LoadDynCollide(obj);
                UEScnDynBuilding building = new UEScnDynBuilding(obj);
                building.Scene = this;
                mDicDynBuilding[obj.Name != null ? obj.Name : string.Empty] = building;
                mEntityMan.Add(building);
                building.Load();
            }
        }

        private UEBinaryFile OpenData(string assetname)
        {
            // A scene needs none of its data files, so a missing one is no error.
            if (BelraVexRoot.ResMgrImp == null || !BelraVexRoot.ResMgrImp.HasAsset(assetname))
            {
                return null;
            }
            TextAsset asset = BelraVexRoot.ResMgrImp.GetAsset(assetname) as TextAsset;
            if (asset == null)
            {
                return null;
            }
            byte[] bytes = asset.bytes;
            // The byte array is taken before the asset is released, and the returned reader works
            // on that array.
            BelraVexRoot.ResMgrImp.ReleaseAsset(assetname, true);
            if (ScnDataMd5 != null)
            {
                ScnDataMd5.AddData(assetname, bytes);
            }
            UEBinaryFile fs = new UEBinaryFile();
            if (!fs.OpenRead(bytes))
            {
                // A reader that fails to open is closed here, so callers only ever see a usable
                // reader or null.
                fs.Close();
                return null;
            }
            return fs;
        }

        private void LoadTerrData(string assetname, TERRAINDATA_TYPE type)
        {
            UEBinaryFile fs = OpenData(assetname);
            if (fs == null)
            {
                return;
            }
            try
            {
                // The asset's version is read once and passed to every record's Load.
                uint version = fs.Reader.ReadUInt32();
                int count = fs.Reader.ReadInt32();
                Dictionary<uint, UETerrData> dict = GetTerrDataDict(type);
                for (int i = 0; i < count; i++)
                {
                    // Each record is created as CONVEX_DATA but stored under type, which the
                    // caller passes as CONVEX_HULL.
                    UETerrData data = UETerrData.CreateTerrData(TERRAINDATA_TYPE.CONVEX_DATA);
                    // A null or failed record stops the loop. Earlier records stay, and a repeated
                    // ID overwrites the previous entry.
                    if (data == null || !data.Load(fs, version))
                    {
                        break;
                    }
                    dict[data.ID] = data;
                }
            }
            catch (Exception e)
            {
                // A read past the end or any other error is logged; records read so far are kept
                // and the reader is closed below.
                UELogMan.LogException(e);
            }
            fs.Close();
        }

        private void LoadRecords(string folder, ScnDataType type, uint dataset)
        {
            // Substring(4) drops the "SDT_" prefix and ToLower gives the asset name: SDT_MONSTER
            // becomes "monster".
            UEBinaryFile fs = OpenData(folder + type.ToString().Substring(4).ToLower());
            if (fs == null)
            {
                return;
            }
            try
            {
                uint version = fs.Reader.ReadUInt32();
                int count = fs.Reader.ReadInt32();
                Dictionary<uint, UEScnData> dict = GetScnDataDict(type);
                for (int i = 0; i < count; i++)
                {
                    // The id precedes each record's data and is assigned only after a successful
                    // Load.
                    uint id = fs.Reader.ReadUInt32();
                    UEScnData data = CreateScnData(type);
                    if (!data.Load(fs, version))
                    {
                        UELogMan.LogError("load scene data error: " + type + " " + id + " in " + folder);
                        // A bad record ends the whole asset, since the position of the following
                        // records is then unknown.
                        break;
                    }
                    data.ID = id;
                    // A dataset of 0 or a record DatSet of 0 keeps the record; otherwise IsDataSet
                    // decides. Example: dataset 2 with record DatSet 0 is kept.
                    if (dataset == 0 || data.DatSet == 0 || data.IsDataSet(dataset))
                    {
                        dict[id] = data;
                    }
                }
            }
            catch (Exception e)
            {
                UELogMan.LogException(e);
            }
            fs.Close();
        }

        /// <summary>
        /// A dynamic object's collider, placed where the object stands and kept by its id.
        /// </summary>
        private void LoadDynCollide(UEScnDataDynamicObj obj)
        {
            if (string.IsNullOrEmpty(obj.DynConvexPathName))
            {
                return;
            }
            UEBinaryFile fs = OpenData(obj.DynConvexPathName);
            if (fs == null)
            {
                return;
            }
            try
            {
                UEDynCollideData collide = new UEDynCollideData();
                // A collider asset starts with its own version number, which is read before the
                // collider data.
                if (collide.Load(fs, fs.Reader.ReadUInt32()))
                {
                    // LookRotation cannot take a zero vector, so a zero direction falls back to
                    // identity.
                    Quaternion rot = obj.Dir == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(obj.Dir);
                    collide.ID = obj.ID;
                    // Scale is uniform: a Scale of 2 gives Vector3(2, 2, 2).
                    collide.SetTransform(Matrix4x4.TRS(obj.Position, rot, Vector3.one * obj.Scale));
                    // Keyed by the object id, the same key RemoveScnObject uses.
                    GetTerrDataDict(TERRAINDATA_TYPE.DYN_CONVEX_DATA)[obj.ID] = collide;
                }
            }
            catch (Exception e)
            {
                UELogMan.LogException(e);
            }
            fs.Close();
        }

        private static UEScnData CreateScnData(ScnDataType type)
        {
            switch (type)
            {
                case ScnDataType.SDT_BEZIER:
                    return new UEScnDataBezier();
                case ScnDataType.SDT_REGION:
                    return new UEScnDataRegion();
                case ScnDataType.SDT_MONSTER:
                    return new UEScnDataMonster();
                case ScnDataType.SDT_SERVNPC:
                    return new UEScnDataNpc();
                case ScnDataType.SDT_MINE:
                    return new UEScnDataMine();
                case ScnDataType.SDT_DYNOBJ:
                    return new UEScnDataDynamicObj();
            }
            // SDT_ROUTING and any type not listed above become routing data.
            return new UEScnDataRouting();
        }

        /// <summary>
        /// Leaves the scene: its data, buildings (unless skipdestroy keeps them) and effects go,
        /// and the caches drop what the scene used.
        /// </summary>
        public void UnLoadScene(bool skipdestroy)
        {
            UnLoadData(skipdestroy);
            msLstSceneEffect.Clear();
            if (BelraVexRoot.EffectMan != null)
            {
                BelraVexRoot.EffectMan.OnLeaveScene();
            }
            if (BelraVexRoot.ResMgr != null)
            {
                BelraVexRoot.ResMgr.OnLeaveScene(false);
            }
        }

        /// <summary>
        /// Drops the scene's data only; the caches keep what was loaded for a reload.
        /// </summary>
        public void UnLoadSceneSimple(bool skipdestroy)
        {
            UnLoadData(skipdestroy);
        }

        private void UnLoadData(bool skipdestroy)
        {
            // With skipdestroy, the buildings stay in the entity manager and only the name map is
            // cleared.
            foreach (KeyValuePair<string, UEScnDynBuilding> pair in mDicDynBuilding)
            {
                if (!skipdestroy)
                {
                    DelEntity(pair.Value);
                }
            }
            mDicDynBuilding.Clear();
            foreach (KeyValuePair<ScnDataType, Dictionary<uint, UEScnData>> pair in mDicScnData)
            {
                foreach (KeyValuePair<uint, UEScnData> data in pair.Value)
                {
                    // Every record and collider gets UnLoad before its dictionary is dropped.
                    data.Value.UnLoad();
                }
            }
            mDicScnData.Clear();
            foreach (KeyValuePair<TERRAINDATA_TYPE, Dictionary<uint, UETerrData>> pair in mDicTerrData)
            {
                foreach (KeyValuePair<uint, UETerrData> data in pair.Value)
                {
                    data.Value.UnLoad();
                }
            }
            mDicTerrData.Clear();
            // Overrides go too, so the next scene starts from each region's InitValid.
            mDicDynRegionValid.Clear();
            if (Terrain != null)
            {
                Terrain.UnLoad();
                Terrain = null;
            }
        }
        #endregion

        #region data
        /// <summary>
        /// Never returns null: a missing type gets an empty dictionary, which is stored.
        /// </summary>
        public Dictionary<uint, UEScnData> GetScnDataDict(ScnDataType type)
        {
            Dictionary<uint, UEScnData> dict;
            if (!mDicScnData.TryGetValue(type, out dict))
            {
                dict = new Dictionary<uint, UEScnData>();
                mDicScnData.Add(type, dict);
            }
            return dict;
        }

        public UEScnData GetScnData(ScnDataType type, uint id)
        {
            UEScnData data;
            // data stays null when the id is absent.
            GetScnDataDict(type).TryGetValue(id, out data);
            return data;
        }

        public Dictionary<uint, UETerrData> GetTerrDataDict(TERRAINDATA_TYPE type)
        {
            Dictionary<uint, UETerrData> dict;
            if (!mDicTerrData.TryGetValue(type, out dict))
            {
                dict = new Dictionary<uint, UETerrData>();
                mDicTerrData.Add(type, dict);
            }
            return dict;
        }

        public void RemoveScnObject(ScnObjType type, uint id)
        {
            UETerrData data;
            Dictionary<uint, UETerrData> dict = GetTerrDataDict(TERRAINDATA_TYPE.DYN_CONVEX_DATA);
            // An id not in the dynamic collider dictionary does nothing. Once an id is removed,
            // RayTraceSceneObj no longer hits that collider.
            if (dict.TryGetValue(id, out data))
            {
                data.UnLoad();
                dict.Remove(id);
            }
        }
        #endregion

        #region regions
        /// <summary>
        /// A region is valid from its InitValid until SetDynRegionValid says otherwise.
        /// </summary>
        public void SetDynRegionValid(uint region, bool valid)
        {
            // Overwrites any earlier override for the same region.
            mDicDynRegionValid[region] = valid;
        }

        public void ResetValidDynRegion()
        {
            mDicDynRegionValid.Clear();
        }

        /// <summary>
        /// Fills regions with the valid regions holding pos whose requirement check passes.
        /// </summary>
        public void BuildPosInRegions(Vector3 pos, List<UEScnDataRegion> regions, UEScnDataRegion.RegionEventReqCheck check)
        {
            if (regions == null)
            {
                return;
            }
            // Cleared first, so the caller can reuse one list across calls.
            regions.Clear();
            foreach (KeyValuePair<uint, UEScnData> pair in GetScnDataDict(ScnDataType.SDT_REGION))
            {
                UEScnDataRegion region = pair.Value as UEScnDataRegion;
                bool valid;
                // An override from SetDynRegionValid wins; without one, InitValid decides.
                // Example: InitValid false plus SetDynRegionValid(id, true) lets the region in.
                if (!mDicDynRegionValid.TryGetValue(pair.Key, out valid))
                {
                    valid = region.InitValid;
                }
                // check runs last, and only for valid regions that contain pos.
                if (valid && region.IsPointIn(pos) && (check == null || check(region)))
                {
                    regions.Add(region);
                }
            }
        }
        #endregion

        #region ground and tracing
        /// <summary>
        /// The terrain height under pos; pos.y without a terrain.
        /// </summary>
        public float GetGroundHeight(Vector3 pos)
        {
            Vector3 normal;
            return GetGroundHeight(pos, out normal);
        }

        public float GetGroundHeight(Vector3 pos, out Vector3 normal)
        {
            if (Terrain == null)
            {
                // Without a terrain the normal points straight up and the height is pos.y, so the
                // point counts as being on the ground.
                normal = Vector3.up;
                return pos.y;
            }
            return Terrain.GetPosHeight(pos, out normal);
        }

        public bool RayTraceTerrain(UERayTrace trace)
        {
            if (Terrain == null || trace == null)
            {
                return false;
            }
            // The trace is passed by ref, so the terrain can fill in its hit data.
            return Terrain.RayTraceTerrain(trace.ray.origin, trace.ray.direction, trace.traceDist, ref trace);
        }

        /// <summary>
        /// The trace against the scene's colliders, fixed and moving.
        /// </summary>
        public bool RayTraceSceneObj(UERayTrace trace)
        {
            if (trace == null)
            {
                return false;
            }
            // The full trace vector: direction (1,0,0) with traceDist 5 gives (5,0,0).
            Vector3 delta = trace.ray.direction * trace.traceDist;
            bool hit = false;
            // With the call on the right of |=, both sets are always traced; a hit in the hulls
            // does not skip the dynamic colliders.
            hit |= RayTraceColliders(GetTerrDataDict(TERRAINDATA_TYPE.CONVEX_HULL), trace, delta);
            hit |= RayTraceColliders(GetTerrDataDict(TERRAINDATA_TYPE.DYN_CONVEX_DATA), trace, delta);
            return hit;
        }

        private bool RayTraceColliders(Dictionary<uint, UETerrData> dict, UERayTrace trace, Vector3 delta)
        {
            bool hit = false;
            foreach (KeyValuePair<uint, UETerrData> pair in dict)
            {
                UECollide collide = pair.Value as UECollide;
                // Every collider is tested and the loop does not stop at the first hit. Entries
                // that are not UECollide are skipped.
                if (collide != null && mCollisionMan.RayTrace(trace.ray.origin, delta, trace, collide))
                {
                    hit = true;
                }
            }
            return hit;
        }

        /// <summary>
        /// Whether an entity can walk straight from one point to the other: no collider stands
        /// in between, half a unit above the ground.
        /// </summary>
        public bool CheckPass(UEEntity entity, Vector3 from, Vector3 to)
        {
            Vector3 delta = to - from;
            // A move whose squared length is below FLOAT_EPSILON counts as passable without any
            // trace.
            if (delta.sqrMagnitude < UEMathUtil.FLOAT_EPSILON)
            {
                return true;
            }
            UERayTrace trace = new UERayTrace();
            // The ray starts half a unit above from. Ray normalizes its direction, so traceDist
            // carries the length.
            trace.ray = new Ray(from + Vector3.up * 0.5f, delta);
            trace.traceDist = delta.magnitude;
            return !RayTraceSceneObj(trace);
        }

        /// <summary>
        /// A path of straight pieces: straight when it passes, else through the routing point
        /// both ends can reach with the shortest way; empty when there is none.
        /// </summary>
        public bool FindStraightPath(UEEntity entity, Vector3 from, Vector3 to, out List<Vector3> path)
        {
            path = new List<Vector3>();
            if (CheckPass(entity, from, to))
            {
                path.Add(from);
                path.Add(to);
                return true;
            }
            // best stays float.MaxValue until a routing point reachable from both ends is found.
            float best = float.MaxValue;
            Vector3 via = Vector3.zero;
            foreach (KeyValuePair<uint, UEScnData> pair in GetScnDataDict(ScnDataType.SDT_ROUTING))
            {
                Vector3 point = ((UEScnDataRouting)pair.Value).Position;
                // The length of the detour through point. Example: from (0,0,0), point (3,4,0) and
                // to (3,0,0) give 5 + 4 = 9.
                float length = (point - from).magnitude + (to - point).magnitude;
                // The length test comes first, so the two traces run only for a point that would
                // beat best.
                if (length < best && CheckPass(entity, from, point) && CheckPass(entity, point, to))
                {
                    best = length;
                    via = point;
                }
            }
            if (best == float.MaxValue)
            {
                // No routing point is reachable from both ends, so path stays empty.
                return false;
            }
            path.Add(from);
            path.Add(via);
            path.Add(to);
            return true;
        }
        #endregion

        #region dynamic buildings
        public UEScnDynBuilding GetDynamicBuildingByName(string buildname)
        {
            UEScnDynBuilding building;
            if (buildname == null)
            {
                // A null key would make the Dictionary throw, so it is answered here.
                return null;
            }
            mDicDynBuilding.TryGetValue(buildname, out building);
            return building;
        }

        public bool DissolveDynBuilding(string buildname, DissolveParam param)
        {
            UEScnDynBuilding building = GetDynamicBuildingByName(buildname);
            if (building == null || param == null)
            {
                return false;
            }
            // Both are forced, replacing whatever the caller set in these two fields.
            param.MatType = UEMaterialType.Dissolve;
            param.ReStart = true;
            building.MaterialMan.SetMaterial(param);
            return true;
        }

        public bool FadeDynBuilding(string buildname, FadeParam param)
        {
            UEScnDynBuilding building = GetDynamicBuildingByName(buildname);
            if (building == null || param == null)
            {
                return false;
            }
            param.MatType = UEMaterialType.Fade;
            param.ReStart = true;
            building.MaterialMan.SetMaterial(param);
            return true;
        }

        public bool PlayDynamicBuildAnim(string buildname, string animname)
        {
            UEScnDynBuilding building = GetDynamicBuildingByName(buildname);
            // False when the building is missing, has no GameObject or Animation, or Play fails.
            return building != null && building.PlayAnimation(animname);
        }
        #endregion

        public void Update()
        {
            // Entities update before the terrain each frame.
            mEntityMan.Update();
            if (Terrain != null)
            {
                Terrain.Update();
            }
        }

        public void LateUpdate()
        {
            mEntityMan.LateUpdate();
        }

        public void OnEnter()
        {
            // Set before the callback, so a handler that calls LoadScnDataAndCache with the same
            // path sees the level as entered.
            mLevelEntered = true;
            if (OnEnterScene != null)
            {
                OnEnterScene();
            }
        }

        public void Destroy()
        {
            // Unlike UnLoadScene, this clears every entity and drops the OnEnterScene handler, and
            // it does not call the managers' OnLeaveScene.
            UnLoadData(false);
            mEntityMan.Clear();
            msLstSceneEffect.Clear();
            OnEnterScene = null;
        }
    }
}
