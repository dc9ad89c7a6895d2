using UnityEngine;

/// <summary>
/// Advancing equipment and training its stars: each answer of the server plays its effect.
/// </summary>
public class DlgEquipAdvance : DlgPanel
{
    public GameObject _advanceEffect;
    public GameObject _starEffect;

    public void OnCmdAdvance(UEGSS2CEquipAdvanceRe info)
    {
        PlayEffect(_advanceEffect);
    }

    public void OnCmdTrainStar(UEGSS2CEquipTrainRe info)
    {
        PlayEffect(_starEffect);
    }

    private void PlayEffect(GameObject effect)
    {
        if (effect != null)
        {
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }
}
