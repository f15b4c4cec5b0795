/*
 * Cycles through prize names and sprites loaded from a downloaded asset bundle. OnEnable loads
 * both lists and shows entry 0, and each SwitchPrize call advances one entry, wrapping back to the
 * start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PrizeCarousel : MonoBehaviour {

    public Image prizeImage;
    public Text prizeText;
    public Sprite[] prizeSprites;
    public string[] prizeNames;
    int counter = 0;

    void OnEnable()
    {
        LoadAssets();   
    }

    public void LoadAssets()
    {
        // With no bundle loaded, the lists keep whatever values they held before.
        if (DownloadAssetBundle.instance.bundle != null)
        {
            TextAsset asset = DownloadAssetBundle.instance.bundle.LoadAsset("PrizeName", typeof(TextAsset)) as TextAsset;
            // Names are one per line and RemoveEmptyEntries drops blank lines. Sprite i is loaded
            // as PrizeImage plus i, so the sprite count follows the name count.
            prizeNames = asset.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            if (prizeText != null)
            {
                prizeText.text = prizeNames[0];
            }

            if (prizeImage != null)
            {
                prizeSprites = new Sprite[prizeNames.Length];
                for (int i = 0; i < prizeSprites.Length; i++)
                {
                    prizeSprites[i] = DownloadAssetBundle.instance.bundle.LoadAsset("PrizeImage"+i, typeof(Sprite)) as Sprite;
                }
                prizeImage.sprite = prizeSprites[0];
            }
        }
    }

    public void SwitchPrize()
    {
        counter++;

        // The counter wraps on the sprite count, e.g. with 3 sprites it goes 1, 2, 0.
        if (counter >= prizeSprites.Length)
        {
            counter = 0;
        }

        if (prizeImage != null)
        {
            prizeImage.sprite = prizeSprites[counter];
        }

        if (prizeText != null)
        {
            prizeText.text = prizeNames[counter];
        }
    }


}
