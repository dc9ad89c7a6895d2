/// <summary>
/// UIDataUtil.GetConstantConf hands out the first row of this ConstantConf table.
/// </summary>
public class UIDataConstantConf : UIDataBase
{
    public int campSceneId;
}
