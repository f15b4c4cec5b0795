/*
 * A ScriptableObject asset that lists store items, each with an id, image name, price text, reward
 * name and card type.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPStoreData : ScriptableObject
{
    [System.Serializable]
    public class itemsProperties
    {
        public int id;
        public string imageName;
        public string price;
        public string rewardName;
        public string type;
    }

    public List<itemsProperties> itemList;

}
