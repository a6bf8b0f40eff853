using UnityEngine;

/// <summary>
/// Component that holds a store item's fields in the inspector; its Start and Update are empty.
/// </summary>
public class StoreItemData : MonoBehaviour {

    public string ID;
    public string ICON;
    public int QUANTITY;
    public string CURRENCY_TYPE;
    public string STORE_APPLE;
    public string STORE_GOOGLE;
    public int PRICE_VALUE;
    public bool DISCOUNT;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
