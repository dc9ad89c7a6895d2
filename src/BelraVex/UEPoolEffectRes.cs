/*
 * Pool entry for a visual effect. Effect exposes the pooled object as a UEEffect. ReleaseRes
 * returns the effect to the pool by resetting it under the effect manager's pool object. Release
 * destroys it for good, and Update ticks it while it is visible and not marked for deletion.
 */
namespace BelraVex
{
    using UnityEngine;

    public class UEPoolEffectRes : UEPoolResInfo
    {
        //! construct
        public UEPoolEffectRes()
        {
        }

        //! properties
        public UEEffect Effect
        {
            get
            {
                if(ResObj == null)
                    return null;

                return ResObj as UEEffect;
            }
        }

        //! public method
        public override bool ReleaseRes()
        {
            // Effect work runs only after the base release reports success; a false result there
            // is passed straight back and the effect is left untouched.
            if(base.ReleaseRes())
            {
                if(Effect != null)
                {
                    // A pooled effect with no GameObject can't be reset for reuse, so it is marked
                    // DEL. The owning map's Update then drops it once its DestroyTime has run out.
                    if(Effect.GameObject == null)
                    {
                        //错误的缓存，强制删除比较好
                        Status = PoolObjStatus.DEL;//invalid effect,del
                        UELogMan.LogMsg("release effect error: gameobject is null!" + Effect.PathName);
                    }
                    else
                    {
                        // The reset effect is parented to the pool manager's object when one
                        // exists; otherwise Reset gets null.
                        Transform parent = null != BelraVexRoot.EffectMan.PoolManObj ? BelraVexRoot.EffectMan.PoolManObj.transform : null;
                        Effect.Reset(parent);
                    }
                }

                return true;
            }
            else
                return false;
        }

        public override void Release()
        {
            // Release destroys the effect only when it is not BUSY; a busy one is logged and kept.
            // base.Release runs in both cases.
            UEEffect effect = ResObj as UEEffect;
            if(effect != null)
            {
                //正在使用
                if(Status == PoolObjStatus.BUSY)
                {
                    UELogMan.LogMsg("release effect error: " + effect.PathName);
                }
                else
                {
                    effect.Destroy();
                }
            }

            base.Release();
        }

        public override void Update()
        {
            base.Update();
            UEEffect effect = Effect;
            if(effect != null)
            {
                if(Status != PoolObjStatus.DEL && effect.Visible)
                    effect.Update();
            }
        }
    }
}
