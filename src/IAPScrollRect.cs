/*
 * Builds a horizontal row of store cards from the item list, makes each card buy the product at
 * its list position, and enlarges whichever card sits near the screen's horizontal center each
 * frame. Start fills img before imgTransform and before card 5 is dimmed or enabled, so that order
 * must stay. While the component is enabled, it listens to the purchaser's completion event and
 * locks the ultimate shield card once it is bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPScrollRect : MonoBehaviour
{
    public GameObject[] img;
    private RectTransform[] imgTransform;
    public IAPStoreData storeItems;
    public Purchaser purchaserInstance;
    public GameObject normalCards;
    public GameObject bundleCards;

    [SerializeField]
    private float lerpTime;

    [SerializeField]
    private Transform parent;

    [SerializeField]
    private int img_separation;

    [SerializeField]
    private Color imageDimColor;

    private float img_position;
    private bool dragging = false;
    private int imgDistance;
    private int minImageNum;
    private int numImg;

    public int maxCardSize=267;
    public int minCardSize=206;

    void Start ()
	{
        numImg = storeItems.itemList.Count;
        // The content width grows by 200 per card, so five cards give 600 + 1000 = 1600.
        parent.GetComponent<RectTransform>().sizeDelta = new Vector2(600 + 200 * numImg, parent.transform.position.y);

        img = new GameObject[numImg];
        imgTransform = new RectTransform[numImg];
        // The first card starts left of center, so with a separation of 200 the row is symmetric:
        // four cards start at -300 and end at 300.
        img_position = (numImg - 1) * -100;

        InstantiateButtons(numImg);
       

        for (int i = 0; i < numImg; i++) {
            imgTransform[i] = img[i].GetComponent<RectTransform>();
        }

        // disable/enable ultimate shield item on store 
        EnableUltimateShield(CheckUltimateShieldAvailability());

        // Scroll the IAP canvas to last card item
        Vector3 pos = parent.transform.localPosition;
        // This shifts the content right by half the row, e.g. 300 for four cards.
        pos.x = 100 * (numImg - 1);
        parent.transform.localPosition = pos;      
    }   
    
    private void OnEnable()
    {
        purchaserInstance.OnPurchasedCompleted += OnPurchasedCompleted;        
    }

    private void OnDisable()
    {
        // Unsubscribe from purchase completed event.
        purchaserInstance.OnPurchasedCompleted -= OnPurchasedCompleted;
    }

    private void OnPurchasedCompleted(int productIndex)
    {
        // ( idx: 5: Ultimate Shield ) 
        switch (productIndex)
        {
            case 5:
                EnableUltimateShield(false);
                break;
        }
    }

    private bool CheckUltimateShieldAvailability()
    {
        // Returns true only while the shield has not been activated.
        return PlayerManager.Instance.playerData.UltimateShieldActivated ? false : true;        
    }

    private void EnableUltimateShield(bool enable)
    {
        // Index 5 is fixed, so the item list needs at least six entries.
        img[5].transform.Find("CardImage").GetComponent<Image>().color = enable ? new Color(1, 1, 1) : imageDimColor;
        img[5].GetComponent<Button>().interactable = enable;        
    }

    // Update is called once per frame
    void Update () {

        for (int i = 0; i < img.Length; i++)
        {
            // A card whose viewport x lies strictly between 0.4 and 0.6 is scaled to 1.35, and
            // every other card is reset to 1.
            if ( Camera.main.ScreenToViewportPoint(img[i].transform.position).x < 0.6 &&
                 Camera.main.ScreenToViewportPoint(img[i].transform.position).x > 0.4) {
                img[i].transform.localScale = new Vector3(1.35f,1.35f, 1f);
            }
            else {
                img[i].transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// Instatiate IAP cards
    /// </summary>
    /// <param name="number">Number of cards to be instantiated</param>
    public void InstantiateButtons(int number) {
        for (int i = 0; i < number; i++)
        {
            // Each closure gets its own copy of the index, so every button buys its own item
            // rather than the final loop value.
            int tempCount = i;

            Vector3 panelOrigin = new Vector3(img_position, 0, 0);

            GameObject instantiatedObject;

            // Only an exact "Normal" type uses the normal prefab, and any other value gets the
            // bundle prefab.
            if (storeItems.itemList[i].type == "Normal")
                instantiatedObject = Instantiate(normalCards, panelOrigin, Quaternion.identity) as GameObject;
            else
                instantiatedObject = Instantiate(bundleCards, panelOrigin, Quaternion.identity) as GameObject;

            // Passing false keeps the local values, so panelOrigin acts as the card's local
            // position inside the parent.
            instantiatedObject.transform.SetParent(parent, false);
            instantiatedObject.transform.Find("PriceTag").GetComponent<Text>().text = "$" + storeItems.itemList[i].price;
            instantiatedObject.transform.Find("CardImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("IAPImage/" + storeItems.itemList[i].imageName);
            instantiatedObject.transform.Find("CardTitle").transform.GetChild(0).GetComponent<Text>().text = storeItems.itemList[i].rewardName;
            instantiatedObject.GetComponent<Button>().onClick.AddListener(() => { purchaseClick(tempCount); });
            Debug.Log("Store items ID" + storeItems.itemList[i].id);
            img[i] = instantiatedObject;
            img_position += img_separation;
        }
        // With an even card count, the parent's anchored x is set to 100.
        if (number % 2 == 0) {
			var pos = parent.GetComponent<RectTransform> ().anchoredPosition;
			pos.x = 100f;

			parent.GetComponent<RectTransform> ().anchoredPosition = pos;
            
        }
    }
    private void purchaseClick(int _index)
    {
        // The index is the card's list position, not the item's id.
        purchaserInstance.BuyConsumable(_index);
    }
}
