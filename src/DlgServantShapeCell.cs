/// <summary>
/// A grid cell carrying the shape config that DlgServantShape assigns.
/// </summary>
public class DlgServantShapeCell : DlgGridCell
{
    public AWAKE_LUCKY_CONFIG AwakeConf;

    public SERVANT_SHAPE_CONFIG ShapeConf;
}
