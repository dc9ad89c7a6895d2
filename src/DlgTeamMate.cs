public class DlgTeamMate : DlgPanel
{
}
