/*
 * Places the effect named in the action's scene-effect data as a standalone scene effect. It sits
 * either at the position the action was cast from or at an offset from the entity, and it is
 * destroyed when the component is destroyed.
 */
using System;
using UnityEngine;

namespace BelraVex
{
    public class UESceneEffectAction : UEActionBase
    {
        public UESceneEffectAction()
            : base(UEActionType.SceneEffect)
        {

        }
        internal override bool BeginAction()
        {
            if (false == base.BeginAction())
            {
                return false;
            }
            UEActionSceneEffectData effectData = GetData<UEActionSceneEffectData>();
            UEActionParam param = ActionBar.Param;
            if (!param.showeffect || effectData == null)
            {
                Enable = false;
                return true;
            }
            Vector3 pos = Vector3.zero;
            Quaternion rot = Quaternion.identity;
            // With UsingBeginCastPos set, the offset and follow flags are ignored and Rot is used
            // as an absolute rotation.
            if (effectData.UsingBeginCastPos)
            {
                pos = ActionBar.BeginCastPos;
                rot = Quaternion.Euler(effectData.Rot);
            }
            else
            {
                UEEntity con = Entity;

                Vector3 offset = effectData.Offset;
                // The offset is turned by the entity's rotation. An entity yawed 90 degrees with
                // offset (0, 0, 2) gets (2, 0, 0), so the effect sits 2 units along world x from
                // the entity.
                if (effectData.OffsetFollow)
                {
                    Matrix4x4 mat = Matrix4x4.TRS(Vector3.zero, con.Rotation, new Vector3(1, 1, 1));
                    offset = mat * offset;
                }

                pos = con.Position + offset;
                if (effectData.RotFollow)
                {
                    rot = con.Rotation * Quaternion.Euler(effectData.Rot);
                }
                else
                {
                    rot = Quaternion.Euler(effectData.Rot);
                }
            }

            // Applies to both branches and replaces only the height.
            if (effectData.SetToGround)
            {
                pos.y = Entity.Scene.GetGroundHeight(pos);
            }

            mEffectParam = new EffectParam();
            mEffectParam.Name = effectData.EffectName;
            mEffectParam.EffectLv = ActionBar.Param.effectlv;
            mEffectParam.Rotation = rot;
            mEffectParam.Position = pos;
            mEffectParam.StayType = Entity.StayType;
            // With CanRelease false, removal is left to OnDestroy, which destroys the effect
            // whenever one was created.
            mEffectParam.CanRelease = false;
            UEScene.AddSceneEffect(mEffectParam);
            Enable = false;
            return true;
        }
        internal override void OnDestroy()
        {
            base.OnDestroy();
            if (mEffectParam != null)
            {
                mEffectParam.Destroy();
                mEffectParam = null;
            }
        }
        /// <summary>
        /// Reports missing for absent data, an empty name, or a name with no loaded resource.
        /// </summary>
        internal override bool HasMissing()
        {
            UEActionSceneEffectData effectData = GetData<UEActionSceneEffectData>();
            if (effectData == null || string.IsNullOrEmpty(effectData.EffectName))
            {
                return true;
            }
            UnityEngine.Object res = BelraVexRoot.ResMgr.GetObjectInResources(effectData.EffectName);
            return res == null;
        }

        EffectParam mEffectParam;
    }
}
