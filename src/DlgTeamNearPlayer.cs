public class DlgTeamNearPlayer : DlgPanel
{
}
