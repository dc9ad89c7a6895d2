namespace BelraVex
{
    /// <summary>
    /// Hanger names and hang points (HH bones) of the models' shared seats, by seat index: the
    /// seats of a multi-rider mount and the interaction points of a furniture piece.
    /// </summary>
    public class UEModelBoneDef
    {
        public static readonly string[] MulitiRideHanger = { "MulitiRide0", "MulitiRide1", "MulitiRide2", "MulitiRide3" };

        public static readonly string[] HHMulitiRide = { "HH_Ride", "HH_Ride01", "HH_Ride02", "HH_Ride03" };

        public static readonly string[] HomeFurnitureHanger = { "HomeFurniture0", "HomeFurniture1", "HomeFurniture2", "HomeFurniture3" };

        public static readonly string[] HHHomeFurniture = { "HH_Furniture", "HH_Furniture01", "HH_Furniture02", "HH_Furniture03" };
    }
}
