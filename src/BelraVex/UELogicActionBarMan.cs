namespace BelraVex
{
    /// <summary>
    /// Owner of the logic action bar channels of one entity.
    /// </summary>
    public class UELogicActionBarMan
    {
        public UELogicActionBarMan(UEEntity entity)
        {
            Entity = entity;
        }

        public UEEntity Entity { get; private set; }

        /// <summary>
        /// Set when a channel's active bar changes.
        /// </summary>
        public bool ActionChanged { get; set; }

        public bool IsEntityLoaded()
        {
            return Entity != null && Entity.IsLoaded();
        }

        public void OnActionChanged()
        {
            ActionChanged = true;
        }
    }
}
