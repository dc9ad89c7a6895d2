public class DlgSkillMain : DlgPanel
{
}
