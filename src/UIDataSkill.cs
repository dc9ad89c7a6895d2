/// <summary>
/// Skill row; every string field whose value is a key of the uidata text table is swapped for that
/// localized text.
/// </summary>
public class UIDataSkill : UIDataBase
{
    public uint tid;
    public string name;
    public string attackType;
    public string actionName;
    public string postion;
    public int useDetail;
    public string descNum;
    public string compDescNum;
    public int resultType;
    public string useDesc;
    public string useDescDetail;
    public string compDesc;
}
