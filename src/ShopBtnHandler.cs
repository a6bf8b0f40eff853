/*
 * Fills one shop entry with a background, an item icon and amount and price labels. SetBucks and
 * SetCoins differ in the background and in how the price-currency icon is shown.
 */
using UnityEngine;

public class ShopBtnHandler : MonoBehaviour
{
		public string _ID;
		public UI2DSprite _Sfondo;
		public UI2DSprite _IconCurBuy;
		public UI2DSprite _IconCurPrice;
		public GameObject Sconto;
		public UILabel lblSconto;
		public int _Type;

		public UILabel lblPrice;
		public UILabel lblAmmount;

		[Header ("Grafica")]
		public Sprite SfondoBucks;
		public Sprite SfondoCoins;

		public Sprite CoinsGeneric;
		public Sprite BucksGeneric;

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void SetBucks (string _IconBuy, int _Ammount, int _Price)
		{
				_Sfondo.sprite2D = SfondoBucks;
				// The icon is loaded by a coroutine from the "icone" bundle, so it can appear
				// after the labels.
				StartCoroutine(LoadAssetBundles.insance.setSprite ("icone", _IconBuy, _IconCurBuy));
				// Bucks entries show no price-currency icon, only the number.
				_IconCurPrice.gameObject.SetActive (false);
				lblAmmount.text = _Ammount.ToString ();
				lblPrice.text = _Price.ToString ();
		}

		public void SetCoins (string _IconBuy, int _Ammount, int _Price)
		{
			_Sfondo.sprite2D = SfondoCoins;
				StartCoroutine(LoadAssetBundles.insance.setSprite ("icone", _IconBuy, _IconCurBuy));
				// Coins entries show the generic bucks icon next to the price.
				_IconCurPrice.sprite2D = BucksGeneric;
				lblAmmount.text = _Ammount.ToString ();
				lblPrice.text = _Price.ToString ();
		}

		public void setRealPrice (string price)
		{
				lblPrice.text = price;
		}
}
