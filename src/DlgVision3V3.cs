/// <summary>
/// Adds one public method to DlgPanel, UpdateSectoinInformation, whose body does nothing.
/// </summary>
public class DlgVision3V3 : DlgPanel
{
    public void UpdateSectoinInformation()
    {
    }
}
