/*
 * Shows a random in-house ad on start with a probability of spawnChance percent, taking its links
 * and sprites from the shared downloaded asset bundle. A failed roll, a missing bundle or an empty
 * link list destroys the object instead. When the ad is shown, the banner ad is hidden; OpenStore
 * opens the chosen link and CloseIHAd just closes the ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class IHAdManager : MonoBehaviour {

    public Image inHouseImage;
    public float spawnChance;

    private int selectedLink;
    private string storeURL;

    void Start(){
        // spawnChance is a percentage: with 30, only rolls below 30 show the ad.
        float spawnPercent = Random.Range (0f, 100f);
        if (spawnPercent < spawnChance) {
            if(DownloadAssetBundle.instance.bundle != null){
                var linkTarget = DownloadAssetBundle.instance.bundle.LoadAsset("InHouseAdLink",typeof(TextAsset)) as TextAsset;
                string[] readLink = linkTarget.text.Split (new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                // The first line is the list's heading: with no link after it there is no ad.
                if (readLink.Length < 2) {
                    Destroy(this.gameObject);
                    return;
                }
                
                // Random.Range with ints excludes the upper bound, so index 0 is never picked.
                selectedLink = Random.Range (1,readLink.Length);
                storeURL = readLink[selectedLink];
                
                // Sprite names are offset by one from the link lines: an image named "Ad" with
                // link 2 loads the sprite "Ad1".
                string getImageName = inHouseImage.name + (selectedLink - 1);
                
                inHouseImage.sprite = DownloadAssetBundle.instance.bundle.LoadAsset(getImageName,typeof(Sprite)) as Sprite;

                AdManager.Instance.HideBanner();
            } else
                Destroy(this.gameObject);
        } else
            Destroy(this.gameObject);
    }

    public void OpenStore(){
        Application.OpenURL (storeURL);
        Destroy (this.gameObject);
    }

    public void CloseIHAd(){
        Destroy (this.gameObject);
    }

}
