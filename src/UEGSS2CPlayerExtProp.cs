// Another player's extended props, as the host's own come.
public class UEGSS2CPlayerExtProp : UEGSS2COwnExtProp
{
}
