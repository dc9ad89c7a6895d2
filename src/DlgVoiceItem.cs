/*
 * A button for one voice message that shows its duration and one status indicator chosen from the
 * item's state. Refresh runs on every Tick but redraws only when the state differs from the last
 * state drawn.
 */
using UnityEngine;

public class DlgVoiceItem : DlgButton
{
    public UILabel _duration;
    public GameObject _redPointObj;
    public GameObject _uploadingObj;
    public GameObject _downloadingObj;
    public GameObject _uploadFailObj;
    public GameObject _downloadFailObj;
    public GameObject _playingObj;

    /// <summary>
    /// The message whose state and duration are displayed. Init keeps the previous one when given
    /// null.
    /// </summary>
    private VoiceItem _voiceItem;
    /// <summary>
    /// The state drawn last, compared against the item's current state to skip redundant redraws.
    /// </summary>
    private VoiceItem.VoiceState _lastState;

    public void Init(VoiceItem voiceItem)
    {
        if (voiceItem == null)
        {
            return;
        }
        _voiceItem = voiceItem;
        // Setting NONE forces the first Refresh to draw, unless the item's own state is NONE.
        _lastState = VoiceItem.VoiceState.NONE;
        Refresh();
    }

    protected override void Tick()
    {
        base.Tick();
        Refresh();
    }
    private void Refresh()
    {
        // The duration text is updated only together with a state change, not on its own.
        if (_voiceItem == null || _lastState == _voiceItem.state)
        {
            return;
        }
        string durationStr = _voiceItem.duration.ToString();
        if (_duration != null && !_duration.text.Equals(durationStr))
        {
            // Shows the duration followed by a double-quote mark.
            _duration.text = durationStr+"\"";
        }
        // Every indicator is hidden first, so at most one is visible after the switch.
        if (_redPointObj != null)
        {
            _redPointObj.SetActive(false);
        }
        if (_uploadingObj != null)
        {
            _uploadingObj.SetActive(false);
        }
        if (_downloadingObj != null)
        {
            _downloadingObj.SetActive(false);
        }
        if (_uploadFailObj != null)
        {
            _uploadFailObj.SetActive(false);
        }
        if (_downloadFailObj != null)
        {
            _downloadFailObj.SetActive(false);
        }
        if (_playingObj != null)
        {
            _playingObj.SetActive(false);
        }

        switch (_voiceItem.state)
        {
            // NORMAL leaves every indicator hidden.
            case VoiceItem.VoiceState.NORMAL:
                //normal
                break;
            case VoiceItem.VoiceState.DOWNLOAD_FAIL:
                if (_downloadFailObj != null)
                {
                    _downloadFailObj.SetActive(true);
                }
                break;
            case VoiceItem.VoiceState.DOWNLOADING:
                if (_downloadingObj != null)
                {
                    _downloadingObj.SetActive(true);
                }
                break;
            case VoiceItem.VoiceState.NEW_MSG:
                if (_redPointObj != null)
                {
                    _redPointObj.SetActive(true);
                }
                break;
            case VoiceItem.VoiceState.PLAYING:
                if (_playingObj != null)
                {
                    _playingObj.SetActive(true);
                }
                break;
            case VoiceItem.VoiceState.UPLOAD_FAIL:
                if (_uploadFailObj != null)
                {
                    _uploadFailObj.SetActive(true);
                }
                break;
            // Pre-uploading and uploading share the same indicator.
            case VoiceItem.VoiceState.PRE_UPLOADING:
            case VoiceItem.VoiceState.UPLOADING:
                if (_uploadingObj != null)
                {
                    _uploadingObj.SetActive(true);
                }
                break;
            default:
                break;
        }
        // Recording the drawn state stops the following Ticks from redrawing until the state
        // changes.
        _lastState = _voiceItem.state;
    }
}
