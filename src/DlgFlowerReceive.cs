using UnityEngine;

/// <summary>
/// Flowers received: from whom and how many, a tip that can be shown or hidden, and the flower
/// effect, whose size follows the number.
/// </summary>
public class DlgFlowerReceive : DlgPanel
{
    public const int BIG_EFFECT_FLOWERS = 99;

    public UILabel _senderLabel;
    public UILabel _numLabel;
    public GameObject _tip;
    public GameObject _smallEffect;
    public GameObject _bigEffect;

    public void SetData(int recv_flowers, string sender_name)
    {
        if (_senderLabel != null)
        {
            _senderLabel.text = sender_name;
        }
        if (_numLabel != null)
        {
            _numLabel.text = recv_flowers.ToString();
        }
    }

    public void ShowTip(bool show)
    {
        if (_tip != null)
        {
            _tip.SetActive(show);
        }
    }

    public void PlayEffect(int recv_flowers)
    {
        bool big = recv_flowers >= BIG_EFFECT_FLOWERS;
        if (_smallEffect != null)
        {
            _smallEffect.SetActive(!big);
        }
        if (_bigEffect != null)
        {
            _bigEffect.SetActive(big);
        }
    }
}
