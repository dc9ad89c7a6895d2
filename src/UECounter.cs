/// <summary>
/// Counts milliseconds up to a period (IncCounter) or down from it (DecCounter); a paused counter
/// does not move.
/// </summary>
public class UECounter
{
    public uint period;
    public uint counter;
    public bool pause;

    public void Reset(bool full = false)
    {
        counter = full ? period : 0;
    }

    public bool IsFull()
    {
        return counter >= period;
    }

    /// <summary>
    /// Returns true once the counter has reached its period.
    /// </summary>
    public bool IncCounter(uint delta = 1)
    {
        if (pause)
        {
            return false;
        }
        counter = (counter + delta >= period) ? period : counter + delta;
        return counter >= period;
    }

    /// <summary>
    /// Returns true once the counter has reached zero.
    /// </summary>
    public bool DecCounter(uint delta)
    {
        if (pause)
        {
            return counter == 0;
        }
        counter = counter > delta ? counter - delta : 0;
        return counter == 0;
    }
}
