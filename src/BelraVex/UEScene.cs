using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The scene module: the entities of the current scene, its effects, its terrain and
    /// colliders. OnEnterScene is called once a scene has been entered.
    /// </summary>
    public class UEScene
    {
        public static bool IsDebug;

        private static List<UEEffect> msLstSceneEffect = new List<UEEffect>();

        private Dictionary<long, UEEntity> mDicEntity = new Dictionary<long, UEEntity>();
        private List<UEEntity> mLstUpdate = new List<UEEntity>();
        private Dictionary<uint, UETerrData> mDicSceneObject = new Dictionary<uint, UETerrData>();
        private UECollisionMan mCollisionMan = new UECollisionMan();

        public Action OnEnterScene;

        public UEScene()
        {
        }

        public UECollisionMan CollisioinMan { get { return mCollisionMan; } }

        public UETerrain Terrain { get; set; }

        /// <summary>
        /// A new actor of the scene for the resource path; it loads when its owner calls Load.
        /// </summary>
        public UEActorEntity AddActor(string path)
        {
            UEActorEntity actor = new UEActorEntity();
            actor.PathName = path;
            actor.Scene = this;
            mDicEntity.Add(actor.GUID, actor);
            return actor;
        }

        public void DelEntity(UEEntity entity)
        {
            if (entity == null)
            {
                return;
            }
            mDicEntity.Remove(entity.GUID);
            entity.OnDestroy();
        }

        public UEEntity GetEntityByID(long id)
        {
            foreach (KeyValuePair<long, UEEntity> pair in mDicEntity)
            {
                if (pair.Value.ID == id)
                {
                    return pair.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the effect of param at its position and rotation; it stays until removed.
        /// </summary>
        public static UEEffect AddSceneEffect(EffectParam param)
        {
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
            param.Effect = effect;
            msLstSceneEffect.Add(effect);
            return effect;
        }

        public static void RemoveSceneEffect(UEEffect effect)
        {
            if (effect == null || !msLstSceneEffect.Remove(effect))
            {
                return;
            }
            if (BelraVexRoot.EffectMan != null)
            {
                BelraVexRoot.EffectMan.CacheEffect(effect.PathName, effect.UseMask);
            }
        }

        /// <summary>
        /// The terrain height under pos; pos.y without a terrain.
        /// </summary>
        public float GetGroundHeight(Vector3 pos)
        {
            if (Terrain == null)
            {
                return pos.y;
            }
            Vector3 normal;
            return Terrain.GetPosHeight(pos, out normal);
        }


        public void RemoveScnObject(ScnObjType type, uint id)
        {
            UETerrData data;
            if (mDicSceneObject.TryGetValue(id, out data))
            {
                data.UnLoad();
                mDicSceneObject.Remove(id);
            }
        }

        public void Update()
        {
            mLstUpdate.Clear();
            mLstUpdate.AddRange(mDicEntity.Values);
            for (int i = 0; i < mLstUpdate.Count; i++)
            {
                if (mLstUpdate[i].Scene == this)
                {
                    mLstUpdate[i].Update();
                }
            }
            if (Terrain != null)
            {
                Terrain.Update();
            }
        }

        public void LateUpdate()
        {
            for (int i = 0; i < mLstUpdate.Count; i++)
            {
                if (mLstUpdate[i].Scene == this)
                {
                    mLstUpdate[i].LateUpdate();
                }
            }
        }

        public void OnEnter()
        {
            if (OnEnterScene != null)
            {
                OnEnterScene();
            }
        }

        public void Destroy()
        {
            foreach (KeyValuePair<long, UEEntity> pair in mDicEntity)
            {
                pair.Value.OnDestroy();
            }
            mDicEntity.Clear();
            mLstUpdate.Clear();
            msLstSceneEffect.Clear();
            foreach (KeyValuePair<uint, UETerrData> pair in mDicSceneObject)
            {
                pair.Value.UnLoad();
            }
            mDicSceneObject.Clear();
            if (Terrain != null)
            {
                Terrain.UnLoad();
                Terrain = null;
            }
        }
    }
}
