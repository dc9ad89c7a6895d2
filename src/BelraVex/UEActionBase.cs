namespace BelraVex
{
    /// <summary>
    /// One step of an action bar: it begins when the bar's local time reaches TriggerTime and is
    /// updated while enabled until the bar ends.
    /// </summary>
    public abstract class UEActionBase
    {
        protected bool mTriggered;
        protected object mData;

        public UEActionBase(UEActionType type)
        {
            ActionType = type;
            Enable = true;
        }

        public UEActionType ActionType { get; private set; }

        public UELogicActionBar ActionBar { get; set; }

        public bool Enable { get; set; }

        /// <summary>
        /// Seconds after the start of the bar.
        /// </summary>
        public float TriggerTime { get; set; }

        public float LocalTime
        {
            get
            {
                return ActionBar == null ? 0.0f : ActionBar.LocalTime;
            }
        }

        /// <summary>
        /// The entity of the model that plays the bar.
        /// </summary>
        public UEEntity Entity
        {
            get
            {
                UEModel model = ActionBar == null ? null : ActionBar.Owner as UEModel;
                return model == null ? null : model.Entity;
            }
        }

        public T GetData<T>() where T : class
        {
            return mData as T;
        }

        public void SetData(object data)
        {
            mData = data;
        }

        internal virtual bool BeginAction()
        {
            mTriggered = true;
            return true;
        }

        internal virtual void Update()
        {
        }

        internal virtual void OnDestroy()
        {
            mTriggered = false;
        }

        internal virtual void ChangeHanger()
        {
        }

        internal virtual bool HasMissing()
        {
            return false;
        }

        /// <summary>
        /// Begins the step once its time has come, then updates it while it stays enabled.
        /// </summary>
        internal void Tick()
        {
            if (!Enable)
            {
                return;
            }
            if (!mTriggered)
            {
                if (LocalTime >= TriggerTime)
                {
                    BeginAction();
                }
                return;
            }
            Update();
        }
    }
}
