namespace BelraVex
{
    /// <summary>
    /// Settings of an actor effect step: the effect, its bind point, whether it hangs on the actor
    /// or stays in the scene, and whether the step destroys it when it ends.
    /// </summary>
    public class UEActionRoleEffectData
    {
        public string EffectName;
        public string BindPoint;
        public bool AttachToActor;
        public bool DestroyByAction;
    }
}
