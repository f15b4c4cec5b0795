using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

/// <summary>
/// Kept across scenes: moves the loading scene on to mainmenu, and mainmenu on to the game modes
/// after a log-in; counts coin texts up; holds the shield and avatar sprites; logs out.
/// </summary>
public class SceneController : MonoBehaviour
{
    public static SceneController Instance { get; private set; }

    // The store's coin and shield texts, set by Purchaser when the store opens.
    public static Text IAPGoldTxt, IAPShieldTxt;

    // Set when a log-in fails, so mainmenu shows the no-internet pop-up once.
    [HideInInspector] public bool lostConnection;

    public Sprite ultiShield, normalShield;

    public float cycleDuration = 1f;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            PlayerManager.OnLoginPlayFabCompleted += OnLoginCompleted;
            PlayerManager.OnLoginPlayFabFailed += OnLoginFailed;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // The managers of the loading scene are all awake (the asset bundle loaded): go on.
        if (SceneManager.GetActiveScene().name == "LoadingScene")
            SceneManager.LoadScene("mainmenu");
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            PlayerManager.OnLoginPlayFabCompleted -= OnLoginCompleted;
            PlayerManager.OnLoginPlayFabFailed -= OnLoginFailed;
        }
    }

    void OnLoginCompleted(LoginType loginType)
    {
        SceneManager.LoadScene("GameModeScene");
    }

    void OnLoginFailed(LoginType loginType)
    {
        lostConnection = true;
        SceneManager.LoadScene("mainmenu");
    }

    public Sprite displayAvatar(int id)
    {
        return Resources.Load<Sprite>("Avatars/" + id.ToString("000"));
    }

    public IEnumerator cycleGold(int from, int to, Text text)
    {
        for (float t = 0; t < cycleDuration; t += Time.deltaTime)
        {
            text.text = (from + (int)((to - from) * (t / cycleDuration))).ToString("n0");
            yield return null;
        }
        text.text = to.ToString("n0");
    }

    public void IAPCycleGold(int oldGold, int oldShield)
    {
        StartCoroutine(cycleGold(oldGold, (int)Inventory.Instance.SavedGold, IAPGoldTxt));
        StartCoroutine(cycleGold(oldShield, (int)Inventory.Instance.SavedShield, IAPShieldTxt));
    }

    public void fbLogOut()
    {
        if (FB.IsLoggedIn)
            FB.LogOut();

        PlayerManager.Instance.playFab.LogOut();
        SceneManager.LoadScene("mainmenu");
    }
}
