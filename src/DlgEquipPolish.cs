public class DlgEquipPolish : DlgPanel
{
    // One attribute that polishing offers, with its place in the offer as the server sent it.
    public class PolishAddonProps
    {
        public AddonProp addprop;
        public int OriginalIndex;
    }

    public void RefineResult(UEGSS2CRefineResult cmd)
    {
    }
}
