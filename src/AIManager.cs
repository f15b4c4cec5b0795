/*
 * Singleton that sets up the computer opponent. On Start it creates the AI player with an accuracy
 * drawn from a range chosen by Category.categoryDifficulty, then after one second sets its action
 * to None. UpdateAI later moves an idle AI into Think. GenerateName and GenerateAvatar build the
 * opponent's displayed name and picture; GenerateName reads the accuracy the AI was given, so it
 * needs CreateAIPlayer to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AIManager : MonoBehaviour
{
    public static AIManager Instance { get; set; }

    /// <summary>
    /// The first instance claims Instance; any later copy destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        StartCoroutine(InitializeAI());
    }

    public void CreateAIPlayer()
    {
        // The float overload of Random.Range includes both ends, so difficulty 3 gives an accuracy
        // anywhere from 15 to 35. Any difficulty outside 1–5 falls to the widest range, 5–45.
        float accLevelLowerBound = 0, accLevelUpperBound = 0;

        //Assign AI accuracy level based on category difficulty
        switch (Category.categoryDifficulty)
        {
            case 1:
                accLevelLowerBound = 5;
                accLevelUpperBound = 25;
                break;
            case 2:
                accLevelLowerBound = 10;
                accLevelUpperBound = 30;
                break;
            case 3:
                accLevelLowerBound = 15;
                accLevelUpperBound = 35;
                break;
            case 4:
                accLevelLowerBound = 20;
                accLevelUpperBound = 40;
                break;
            case 5:
                accLevelLowerBound = 25;
                accLevelUpperBound = 45;
                break;
            default:
                accLevelLowerBound = 5;
                accLevelUpperBound = 45;
                break;

        }

        AIPlayer.Instance.CreateAI(Random.Range(accLevelLowerBound, accLevelUpperBound), 0);
    }

    public void DestroyAIPlayer()
    {
        AIPlayer.Instance.DestroyAI();
    }

    public void UpdateAI()
    {
        // Only an idle AI is woken; any other action is left as it is, so repeated calls while the
        // AI is busy change nothing.
        if (AIPlayer.Instance.currentAction == AIAction.None)
            AIPlayer.Instance.currentAction = AIAction.Think;
    }

    IEnumerator InitializeAI()
    {
        CreateAIPlayer();
        // The wait uses scaled time, so it stalls while Time.timeScale is 0. Resetting to None
        // afterwards overwrites a Think set by UpdateAI during that second.
        yield return new WaitForSeconds(1f);
        AIPlayer.Instance.currentAction = AIAction.None;
        yield return null;
    }

    public string GenerateName(int gender)
    {
        string title;
        TextAsset textFile;

        // Gender 0 uses the M list and a 25 threshold for the first title; any other value uses
        // the F list and 30. Example: accuracy 27 gives "Cikgu " for gender 0 but "Mahasiswi " for
        // gender 1.
        if (gender == 0)
        {
            if (AIPlayer.Instance.aiData.CorrectPercentage < 25)
            {
                title = "Mahasiswa ";
            }
            else if (AIPlayer.Instance.aiData.CorrectPercentage < 35)
            {
                title = "Cikgu ";
            }
            else if (AIPlayer.Instance.aiData.CorrectPercentage < 40)
            {
                title = "Pensyarah ";
            }
            else
            {
                title = "Profesor ";
            }
            textFile = Resources.Load("Name List/M", typeof(TextAsset)) as TextAsset;
        }
        else
        {
            if (AIPlayer.Instance.aiData.CorrectPercentage < 30)
            {
                title = "Mahasiswi ";
            }
            else if (AIPlayer.Instance.aiData.CorrectPercentage < 35)
            {
                title = "Cikgu ";
            }
            else if (AIPlayer.Instance.aiData.CorrectPercentage < 40)
            {
                title = "Pensyarah ";
            }
            else
            {
                title = "Profesor ";
            }
            textFile = Resources.Load("Name List/F", typeof(TextAsset)) as TextAsset;
        }
        // Empty entries are kept, so a blank line in the file can be drawn; Trim strips a trailing
        // carriage return or spaces from the chosen name.
        string[] namesLists = textFile.text.Split(new string[] { "\n" }, System.StringSplitOptions.None);
        title += namesLists[Random.Range(0, namesLists.Length)].Trim();
        // Slot 1 of allPlayersName holds the opponent's name.
        RevampedPlayer.allPlayersName[1] = title;
        return title;
    }

    public Sprite GenerateAvatar(int gender)
    {
        string gend;
        int noOfGenderAvatarSprite;
        if (gender == 0)
        {
            gend = "M";
            noOfGenderAvatarSprite = 5;
        }
        else
        {
            gend = "F";
            noOfGenderAvatarSprite = 5;
        }

        // The int Random.Range excludes its maximum, so the index is 0–4, padded to two digits: 3
        // gives "AIAvatars/M03". A missing sprite comes back as null from the "as" cast.
        return Resources.Load("AIAvatars/" + gend + Random.Range(0, noOfGenderAvatarSprite).ToString("00"), typeof(Sprite)) as Sprite;
    }
}
