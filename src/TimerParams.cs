/*
 * Inspector time bonus, 10 by default, with a check that logs and reports any value of zero or
 * less.
 */
using UnityEngine;

public class TimerParams : MonoBehaviour
{    
    public int TimeBonus = 10;
    
    public bool isValuesHaveErrors()
    {
        bool found = false;

        if (TimeBonus <= 0)
        {
            SLog.logError("TimerParams: time == " + TimeBonus);
            found = true;
        }

        return found;
    }
}
