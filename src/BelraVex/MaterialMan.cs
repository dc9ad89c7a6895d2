using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The material effects running on one entity, at most one of each type. A timed effect ends
    /// after its TotalTime and may hide the entity; a continued one runs until stopped.
    /// </summary>
    public class MaterialMan
    {
        private UEEntity mOwner;
        private Dictionary<UEMaterialType, MaterialParam> mDicActive = new Dictionary<UEMaterialType, MaterialParam>();
        private List<UEMaterialType> mLstEnded = new List<UEMaterialType>();

        public MaterialMan(UEEntity owner)
        {
            mOwner = owner;
        }

        /// <summary>
        /// Starts the effect; one of the same type already running is kept unless the new one
        /// restarts it.
        /// </summary>
        public void SetMaterial(MaterialParam param)
        {
            if (param == null)
            {
                return;
            }
            if (mDicActive.ContainsKey(param.MatType) && !param.ReStart)
            {
                return;
            }
            SetMat(param);
        }

        /// <summary>
        /// Starts the effect in place of any of the same type.
        /// </summary>
        public void SetMat(MaterialParam param)
        {
            if (param == null)
            {
                return;
            }
            param.ElapsedTime = 0.0f;
            mDicActive[param.MatType] = param;
            FadeParam fade = param as FadeParam;
            if (fade != null && fade.IsFadeIn && mOwner != null)
            {
                mOwner.Visible = true;
            }
        }

        public void StopMaterial(UEMaterialType type)
        {
            mDicActive.Remove(type);
        }

        public bool IsInMaterialActive()
        {
            return mDicActive.Count > 0;
        }

        public void StopAllMaterialChanges()
        {
            mDicActive.Clear();
        }

        public void Update()
        {
            if (mDicActive.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<UEMaterialType, MaterialParam> pair in mDicActive)
            {
                MaterialParam param = pair.Value;
                param.ElapsedTime += Time.deltaTime;
                if (!param.Continued && param.ElapsedTime >= param.TotalTime)
                {
                    mLstEnded.Add(pair.Key);
                }
            }
            for (int i = 0; i < mLstEnded.Count; i++)
            {
                MaterialParam param = mDicActive[mLstEnded[i]];
                mDicActive.Remove(mLstEnded[i]);
                if (param.Hide && mOwner != null)
                {
                    mOwner.Visible = false;
                }
            }
            mLstEnded.Clear();
        }
    }
}
