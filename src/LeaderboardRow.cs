/*
 * A serializable name and score pair, and a component holding the images and texts of one
 * leaderboard row.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ScoreData
{
    public string	Name;
    public string	Score;
}

public class LeaderboardRow : MonoBehaviour {

	public Image 	rankingImg;
    public Image    profilePic;
	public Text 	rankingText;
	public Text 	nameText;
    public Text     scoreText;
}
