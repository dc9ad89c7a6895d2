public class DlgTipProp : DlgPanel
{
    // A property of the player that grew: by how much, its name, and how to show the amount.
    public class PlayerPropInc
    {
        public float num;
        public string name;
        public bool isPercent;
        public bool isSpeed;
    }
}
