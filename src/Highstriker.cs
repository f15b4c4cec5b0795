/*
 * Runs a strength-tester minigame. HitStriker acts only while MinigamesManager.stopped is true,
 * and then starts sliderUp by name. sliderUp triggers the hammer animation, waits for
 * MinigamesAnimationState to report that the animation has finished, and then fills the slider in
 * steps. reset stops that coroutine by the same name and clears the slider.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Highstriker : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by the Instance getter through a scene search, then reused on later calls.
    /// </summary>
    protected static Highstriker instance;
    public Slider strikerSlider;
    public Animator highAnim;

    public bool hasPlayed;
    private float machineSpeed = 25f;

    protected Highstriker()
    {
    }

    public static Highstriker Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (Highstriker)FindObjectOfType(typeof(Highstriker));
            }
            return instance;
        }
    }

    public void HitStriker()
    {
        if (MinigamesManager.stopped)
            StartCoroutine("sliderUp");
    }

    //For ResetButton
    public void reset()
    {
        // Stops the filling started by name in HitStriker.
        StopCoroutine("sliderUp");
        strikerSlider.value = 0;
        hasPlayed = false;
    }

    IEnumerator sliderUp()
    {
        highAnim.SetTrigger("HitHammer");

        yield return new WaitUntil(
          () => {
              bool b = true;
              return MinigamesAnimationState.hasFinishAnimation == b;
          }
       );

        // Adds machineSpeed about every 0.01 s until the target of receivedPoint / 5 is reached;
        // for example, 500 points give a target of 100, reached after four steps of 25.
        while (strikerSlider.value < (MinigamesManager.receivedPoint / 5))
        {
            strikerSlider.value += machineSpeed;
            yield return new WaitForSeconds(0.01f);
        }
        // Set only after the fill loop ends; reset clears it.
        hasPlayed = true;
    }
}
