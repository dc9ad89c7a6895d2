/// <summary>
/// GROWTHY achievement categories: DEFAULT 0, DAILY 1 and EXPERIENCE 2.
/// </summary>
public enum GROWTHY_ACHIEVEMENT_CAT
{
    DEFAULT = 0,
    DAILY = 1,
    EXPERIENCE = 2,
}
