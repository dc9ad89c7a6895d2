/// <summary>
/// One star of an equipment's advance: the refine it adds and its ratio before and at this star.
/// </summary>
public class EquipAdvanceProp
{
    public int RefineId;
    public float ratio_pervious;
    public float ratio_present;
}
