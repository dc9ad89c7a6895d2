public class DlgCampBattleInfo : DlgPanel
{
}
