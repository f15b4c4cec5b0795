/*
 * Publishes finished or not finished through a static flag that coroutines such as Highstriker's
 * poll; state 1 means finished.
 */
using UnityEngine;

public class MinigamesAnimationState : MonoBehaviour
{
    public static bool hasFinishAnimation = false;

    public void ChangeState(int state)
    {
        if (state == 1)
        {
            hasFinishAnimation = true;
        }
        else
        {
            hasFinishAnimation = false;
        }
    }
}
