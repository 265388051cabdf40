/*
 * Inspector values for moving bricks, with a check that logs each bad value and reports whether
 * any was found.
 */
using UnityEngine;

public class MovingBrickParams : MonoBehaviour
{    
    public int BricksCount = 1;
    public int MovingDistance = 1;

    public bool isValuesHaveErrors()
    {
        bool found = false;

        // A count of zero passes, while the distance must be at least 1.
        if (BricksCount < 0)
        {
            SLog.logError("MovingBrickParams: BricksCount == " + BricksCount);
            found = true;
        }

        if (MovingDistance < 1)
        {
            SLog.logError("MovingBrickParams: MovingDistance == " + MovingDistance);
            found = true;
        }
        return found;
    }
}
