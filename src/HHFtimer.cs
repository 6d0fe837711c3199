using UnityEngine;

/// <summary>
/// The test scenes' clock: it counts pubvar.timeRemaining down by each frame's time.
/// </summary>
public class HHFtimer
{
    /// <summary>
    /// Takes this frame's time off timeRemaining and says true once it reaches 0, where it stays.
    /// </summary>
    public bool TestXOver()
    {
        pubvar.timeRemaining = pubvar.timeRemaining - Time.deltaTime;
        if (pubvar.timeRemaining <= 0)
        {
            pubvar.timeRemaining = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Whole seconds as "mm:ss". For example, 125.7 gives "02:05".
    /// </summary>
    public string timeStr(float seconds)
    {
        int m = (int)seconds / 60;
        int s = (int)seconds % 60;
        return m.ToString("00") + ":" + s.ToString("00");
    }
}
