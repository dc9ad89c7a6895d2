/// <summary>
/// A DATA_BASE record holding one uint, the hint_text_id of a system mail.
/// </summary>
public class SYSTEM_MAIL_CONFIG : DATA_BASE
{
    public uint hint_text_id;
}
