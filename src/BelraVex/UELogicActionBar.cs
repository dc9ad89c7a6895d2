using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A playing action bar: a timeline of steps that begin at their trigger times. It runs from
    /// Start until its time is up (never, when it loops) or it is stopped.
    /// </summary>
    public class UELogicActionBar
    {
        protected List<UEActionBase> mLstAction = new List<UEActionBase>();
        private bool mStopped = true;

        public UELogicActionBar(UEActionParam param, object owner)
        {
            Param = param;
            Owner = owner;
            ActName = param.actName;
        }

        public string ActName { get; set; }

        public UEActionParam Param { get; set; }

        /// <summary>
        /// The model that plays the bar.
        /// </summary>
        public object Owner { get; set; }

        /// <summary>
        /// The data the bar plays; a bar holds its own.
        /// </summary>
        public UELogicActionBar ActionData
        {
            get
            {
                return this;
            }
        }

        public bool LifeOver { get; set; }

        public float LocalTime { get; protected set; }

        /// <summary>
        /// Length of the bar in seconds.
        /// </summary>
        public float TotalTime { get; set; }

        public bool IsLoop { get; set; }

        /// <summary>
        /// Inverse of the play speed; 0 plays at normal speed.
        /// </summary>
        public float Percent { get; set; }

        public Vector3 BeginCastPos { get; protected set; }

        public Vector3 BeginTargetPos { get; protected set; }

        public bool IsActionBar(string name)
        {
            return ActName == name;
        }

        public virtual void Start()
        {
            mStopped = false;
            LifeOver = false;
            LocalTime = 0.0f;
            UEModel model = Owner as UEModel;
            if (model != null && model.Entity != null)
            {
                BeginCastPos = model.Entity.Position;
            }
            BeginTargetPos = Param.targetPos;
            TickActions();
        }

        public virtual void Update()
        {
            if (mStopped)
            {
                return;
            }
            LocalTime += Time.deltaTime * (Percent > 0.0f ? 1.0f / Percent : 1.0f);
            TickActions();
            if (!IsLoop && LocalTime >= TotalTime)
            {
                LifeOver = true;
            }
        }

        /// <summary>
        /// Ends every step that has begun; the bar is then over.
        /// </summary>
        public virtual void StopAction()
        {
            EndActions();
            LifeOver = true;
        }

        public virtual void OnDestroy()
        {
            EndActions();
            LifeOver = true;
        }

        private void TickActions()
        {
            for (int i = 0; i < mLstAction.Count; i++)
            {
                mLstAction[i].Tick();
            }
        }

        private void EndActions()
        {
            if (mStopped)
            {
                return;
            }
            mStopped = true;
            for (int i = 0; i < mLstAction.Count; i++)
            {
                mLstAction[i].OnDestroy();
            }
        }
    }
}
