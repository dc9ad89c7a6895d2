/*
 * Temporarily swaps scene grass near a skill hit for merged meshes that animate a _power material
 * value. OnEvent collects active grass inside the hit radius, groups it by material and builds one
 * CombineGrassHolder per group, hiding the source grass. The holders are stored under the event's
 * parameter object. Update ramps each holder's power up, then down, and at zero destroys the
 * merged objects and shows the original grass again. UnLoad destroys every holder and clears the
 * maps.
 */
namespace BelraVex
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UEScnGrassCombineMan
    {
        /// <summary>
        /// A struct, so code that copies a holder out of a list must write the copy back for
        /// changes to CurPow or IsIncrease to stick.
        /// </summary>
        public struct CombineGrassHolder
        {
            public Mesh CombineMesh;
            public GameObject CombineGrassObj;
            public Material CombineMaterial;
            public List<UEScnGrass> CombineGrassList;
            public float StartTime;
            public bool IsIncrease;
            public float CurPow;

            public CombineGrassHolder(List<UEScnGrass> grassLst)
            {
                this.CombineGrassList = grassLst;
                CombineMesh = null;
                CombineGrassObj = null;
                CombineMaterial = null;
                StartTime = 0f;
                IsIncrease = false;
                CurPow = 0f;
            }

            /// <summary>
            /// Merges the grass meshes and builds a shadowless renderer object for them. It returns
            /// false without creating a GameObject if merging yields null or mat is null.
            /// </summary>
            public bool Create(Material mat)
            {
                CombineMesh = UEScnGrassCombineMan.CombineGrassMesh(CombineGrassList);
                if(CombineMesh == null || null == mat)
                {
                    return false;
                }

                //创建游戏对象
                CombineGrassObj = UEGameObjectUtil.NewGameObject();
                CombineGrassObj.name = "CombineGrass";

                //构造网格
                MeshFilter meshFilter = CombineGrassObj.AddComponent<MeshFilter>();
                meshFilter.mesh = CombineMesh;
                //构造渲染器
                MeshRenderer meshRender = CombineGrassObj.AddComponent<MeshRenderer>();
                meshRender.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                meshRender.receiveShadows = false;
                // The material is copied so that setting _power on one holder does not change the
                // shared grass material.
                CombineMaterial = new Material(mat);
                meshRender.sharedMaterial = CombineMaterial;

                // StartTime and IsIncrease begin the fade-in that Update drives.
                StartTime = Time.time;
                IsIncrease = true;

                return true;
            }

            /// <summary>
            /// Each Unity object is destroyed only if it was created, so this also runs on a holder
            /// whose Create returned false.
            /// </summary>
            public void Destroy()
            {
                if(null != CombineMaterial)
                {
                    UEGameObjectUtil.Destroy(CombineMaterial, false);
                }
                if(null != CombineMesh)
                {
                    UEGameObjectUtil.Destroy(CombineMesh, false);
                }
                if(null != CombineGrassObj)
                {
                    UEGameObjectUtil.Destroy(CombineGrassObj, false);
                }
            }
        };

        /// <summary>
        /// Seconds a holder keeps rising after creation before it starts to fall.
        /// </summary>
        private float _showTime = 1.5f;
        /// <summary>
        /// Power units per second while rising and, on the next line, while falling.
        /// </summary>
        private float _increaseSpeed = 10f;
        private float _decreaseSpeed = 5f;
        /// <summary>
        /// Active holders, keyed by the event parameter object that created them.
        /// </summary>
        private Dictionary<UEScnSkillAffectedObjParam, List<CombineGrassHolder>> mAffectedGrassDic = new Dictionary<UEScnSkillAffectedObjParam, List<CombineGrassHolder>>();

        /// <summary>
        /// Scratch collections that OnEvent and Update clear and refill on each call.
        /// </summary>
        private Dictionary<Material, List<UEScnGrass>> mTempAffectedGrassDic = new Dictionary<Material, List<UEScnGrass>>();
        private List<UEScnSkillAffectedObjParam> mTempParamLst = new List<UEScnSkillAffectedObjParam>();

        public UEScnGrassCombineMan()
        {
        }

        public void UnLoad()
        {
            mTempAffectedGrassDic.Clear();
            mTempParamLst.Clear();
                
            if (mAffectedGrassDic.Count == 0)
                return;

            // Holders are destroyed here, but their source grass is not set active again.
            var enumerator = mAffectedGrassDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                List<CombineGrassHolder> holderLst = enumerator.Current.Value; 
                for (int i = 0; i < holderLst.Count; ++i)
                {
                    holderLst[i].Destroy();
                }
            }

            mAffectedGrassDic.Clear();
        }

        public void Update()
        {
            if (mAffectedGrassDic.Count > 0)
            {
                mTempParamLst.Clear();

                var enumerator = mAffectedGrassDic.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    UEScnSkillAffectedObjParam key = enumerator.Current.Key;

                    List<CombineGrassHolder> holderLst = enumerator.Current.Value; 
                    for (int i = 0; i < holderLst.Count; ++i)
                    {
                        CombineGrassHolder holder = holderLst[i];

                        // Power rises at 10 per second, capped at the event's power, until 1.5
                        // seconds have passed, then falls at 5 per second. With power 8 it reaches
                        // 8 after 0.8 s, holds until 1.5 s, then takes 1.6 s to reach 0.
                        if (holder.IsIncrease)
                        {
                            holder.CurPow += _increaseSpeed * Time.deltaTime;
                            if (holder.CurPow > key.power)
                            {
                                holder.CurPow = key.power;
                            }

                            if ((Time.time - holder.StartTime) >= _showTime)
                            {
                                holder.IsIncrease = false;
                            }
                        }
                        else
                        {
                            holder.CurPow -= _decreaseSpeed * Time.deltaTime;
                        }

                        // The value sent to the material is clamped to 0–10, while CurPow itself
                        // can drop below zero before removal.
                        float curPow = Mathf.Clamp(holder.CurPow, 0f, 10f);
                        holder.CombineMaterial.SetFloat("_power", curPow);

                        // A finished holder's merged objects are destroyed and its grass is shown
                        // again. The --i stops the loop from skipping the entry that moved into
                        // slot i.
                        if (false == holder.IsIncrease && holder.CurPow <= 0f)
                        {
                            holder.Destroy();
                            SetActiveGrassList(holder.CombineGrassList, true);
                            holderLst.RemoveAt(i);
                            --i;
                        }
                        else
                        {
                            // Writes the modified copy back because the holder is a struct.
                            holderLst[i] = holder;
                        }
                    }//for (int i = 0; i < holderLst.Count; ++i)

                    if (holderLst.Count <= 0)
                    {
                        // Emptied keys are removed after the loop, since a Dictionary cannot be
                        // changed while it is being enumerated.
                        mTempParamLst.Add(key);
                    }
                }//while (enumerator.MoveNext())

                if (mTempParamLst.Count > 0)
                {
                    for (int i = 0; i < mTempParamLst.Count; ++i)
                        mAffectedGrassDic.Remove(mTempParamLst [i]);
                    mTempParamLst.Clear();
                }
            }
        }

        public void OnEvent(UEScnSkillAffectedObjParam param, List<UEScnGrass> scnGrassList)
        {
            if (null == scnGrassList || scnGrassList.Count == 0)
                return;

            mTempAffectedGrassDic.Clear();
            for (int i = 0; i < scnGrassList.Count; ++i)
            {
                UEScnGrass grass = scnGrassList [i];

                // Only active grass inside the hit radius is grouped, keyed by material so each
                // group can share one merged mesh.
                if (false == grass.IsActive())
                    continue;

                if (!grass.IsInRange(param.centerPos, param.effectRadius))
                    continue;

                Material curMat = grass.GetGrassMaterial();
                if (mTempAffectedGrassDic.ContainsKey(curMat))
                {
                    mTempAffectedGrassDic [curMat].Add(grass);
                }
                else
                {
                    List<UEScnGrass> grassLst = new List<UEScnGrass>();
                    grassLst.Add(grass);
                    mTempAffectedGrassDic.Add(curMat, grassLst);
                }
            }

            if (mTempAffectedGrassDic.Count == 0)
                return;

            List<CombineGrassHolder> grassHolderLst = new List<CombineGrassHolder>();
            var enumerator = mTempAffectedGrassDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                CombineGrassHolder newHolder = new CombineGrassHolder(enumerator.Current.Value);
                if (newHolder.Create(enumerator.Current.Key))
                {
                    // Source grass is hidden only for groups whose merged mesh was built.
                    SetActiveGrassList(enumerator.Current.Value, false);
                    grassHolderLst.Add(newHolder);
                }
            }
            if (grassHolderLst.Count == 0)
                return;
            
            // Dictionary.Add throws on a duplicate key, so each event needs its own parameter
            // instance while earlier holders are still fading.
            mAffectedGrassDic.Add(param, grassHolderLst);
        }

        static void SetActiveGrassList(List<UEScnGrass> grassList, bool isActive)
        {
            for (int i = 0; i < grassList.Count; ++i)
            {
                UEScnGrass grass = grassList [i];
                grass.SetActive(isActive);
            }
        }

        /// <summary>
        /// Each grass fills its own CombineInstance; a null entry aborts the merge and returns
        /// null.
        /// </summary>
        static Mesh CombineGrassMesh(List<UEScnGrass> grassList)
        {
            Mesh combineMesh = new Mesh();

            CombineInstance[] combines = new CombineInstance[grassList.Count];
            for (int i = 0; i < grassList.Count; ++i)
            {
                UEScnGrass grass = grassList [i];
                if (grass == null)
                    return null;
                grass.CombineGrassMesh(ref combines [i]);
            }

            combineMesh.CombineMeshes(combines);
            return combineMesh;
        }
    }

}
