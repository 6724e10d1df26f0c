/*
 * Adds one to a saved launch count on each start. A count at int.MaxValue is first reset to 1, so
 * it becomes 2 instead of overflowing.
 */
using UnityEngine;

public class ExecutionCounter : MonoBehaviour
{
    void Start()
    {
        int executionCount = PlayerPrefsHelper.GetExecutionCount();
        if (executionCount >= int.MaxValue)
        {
            executionCount = 1;
        }

        ++executionCount;
        PlayerPrefsHelper.SetExecutionCount(executionCount);
    }
}
