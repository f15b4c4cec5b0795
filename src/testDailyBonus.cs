/*
 * Scrolls a column of child transforms down each frame, slowing it until a randomly chosen child
 * lands on the center marker. A child that passes the bottom marker is moved back above the
 * current last child, so the column loops. Start captures the spacing, the marker heights and the
 * target first. While the reel spins, Update moves all children before recycling the one at the
 * bottom.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class testDailyBonus : MonoBehaviour
{
    private bool isReeling;
    private bool reelStop;
    private float reelSpeed;
    private float reelDeceleration;
    private int randPrizeNum;
    private int btmPrizeIndex;
    private int numOfChild;
    private Transform[] prizeArray;
    private Transform topAttachPos, lastPrizeObj;
    private float stopPos, lastPrizePos, offset;

    public Transform centerPrize;
    private float centerPrizeYPos;

    public GameObject bottomPrize;
    private float bottomPrizePos;

    public RewardsData rewardData;

    // Use this for initialization
    void Start()
    {
        // Spacing between the first two children, used for every wrap; children at y 200 and 100
        // give an offset of 100.
        offset = transform.GetChild(0).localPosition.y - transform.GetChild(1).localPosition.y;
        centerPrizeYPos = centerPrize.transform.localPosition.y;
        bottomPrizePos = bottomPrize.transform.localPosition.y;
        Debug.Log("Rewards ID: " + rewardData.rewardsList[0].id);

        numOfChild = transform.childCount;
        // Until a child crosses the bottom marker, recycleContent reads child 4, so the reel needs
        // at least five children.
        btmPrizeIndex = 4;
        reelDeceleration = 2f;

        lastPrizeObj = transform.GetChild(numOfChild - 1);
        // The integer overload excludes the maximum, so the speed is 10 to 19 units per frame; at
        // 2 per second it reaches 1 after 4.5 to 9 seconds.
        reelSpeed = Random.Range(10, 20);
        randPrizeNum = Random.Range(0, numOfChild);
        isReeling = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isReeling)
        {
            reelContent();
            recycleContent();

            reelSpeed -= reelDeceleration * Time.deltaTime;

            if (reelSpeed <= 1f)
            {
                reelSpeed = 1f;
                // Once at the minimum speed of 1 per frame, the reel stops when the target's
                // height, rounded up, equals the center height.
                if (Mathf.Approximately(Mathf.CeilToInt(transform.GetChild(randPrizeNum).localPosition.y), centerPrizeYPos))
                {
                    Debug.Log("Position of the " + transform.GetChild(randPrizeNum).localPosition.y);
                    isReeling = false;
                }
            }
        }

    }

    void reelContent()
    {
        for (var i = 0; i < numOfChild; i++)
        {
            Vector2 tmpPrizeObj = transform.GetChild(i).localPosition;
            tmpPrizeObj.y -= reelSpeed;

            if (tmpPrizeObj.y <= bottomPrizePos)
            {
                // If several children are at or below the marker, the one with the highest index
                // is kept.
                btmPrizeIndex = i;
            }

            transform.GetChild(i).localPosition = tmpPrizeObj;
            // Refreshed inside the loop, so the wrap uses the last child's position after this
            // frame's move.
            lastPrizePos = lastPrizeObj.transform.localPosition.y;
        }
    }

    void recycleContent()
    {
        if (transform.GetChild(btmPrizeIndex).localPosition.y <= bottomPrizePos)
        {
            Vector2 tmpPosition = transform.GetChild(btmPrizeIndex).localPosition;
            tmpPosition.y = lastPrizePos + offset;
            transform.GetChild(btmPrizeIndex).localPosition = tmpPosition;
            // The wrapped child becomes the new top, so the next wrap stacks above it.
            lastPrizeObj = transform.GetChild(btmPrizeIndex);
        }
    }
}
