namespace BelraVex
{
    /// <summary>
    /// A part added to an entity with AddComponent; it lives and is updated with the entity.
    /// </summary>
    public class UEEntityComponent
    {
        public UEEntity Entity { get; internal set; }

        internal virtual void OnAdd()
        {
        }

        internal virtual void OnEntityLoaded(UEEntityMessageParam param)
        {
        }

        internal virtual void Update()
        {
        }

        public virtual void LateUpdate()
        {
        }

        internal virtual void OnDestroy()
        {
        }
    }
}
