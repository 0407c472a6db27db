/*
 * Shows a row of in-app purchase buttons. Start hides items already owned through checkLocks and
 * fills each price label from PlayerPrefs by SKU. Update maps a click inside button N to a
 * GoogleIAB purchase of allSkus[N-1].
 */
using UnityEngine;

public class JStore : MonoBehaviour {
	public GUIText[] BuyPrices;
	public GUITexture btn1;
	public GUITexture btn2;
	public GUITexture btn3;
	public GUITexture btn4;
	public GUITexture btn5;
	public GUITexture btn6;
	public static JStore instance;
	private bool onTimeclick;
	private bool mgamesclicked;
	
	void Start () {
		instance=this;
		checkLocks();
		onTimeclick=false;
		for ( int i =0;i<BuyPrices.Length;i++){
			// The font size scales with screen width; for example, a width of 1280 pixels gives
			// 20.
			BuyPrices[i].fontSize = (int)(Screen.width * 0.016f);
			// Label i is paired with SKU i, so BuyPrices must not be longer than allSkus. A SKU
			// with no stored string shows BUY.
			BuyPrices[i].text = PlayerPrefs.GetString(InAppPurchaseManager.allSkus[i],"BUY");
		}
	}
	
	public void checkLocks(){
		if(PlayerPrefs.GetString(gameConfigs.NoAdsDone) == "true")
		{
			btn1.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("UnlockBikes") == 5)
		{
			btn2.gameObject.SetActive(false);
		}

		// These are equality checks: the third button hides only when bikes are exactly 5 and
		// levels are exactly 10.
		if(PlayerPrefs.GetInt("UnlockBikes") == 5 && PlayerPrefs.GetInt("UnlockLevels") == 10)
		{
			btn3.gameObject.SetActive(false);
		}
		
	}
	
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		//mouse or touchon the button then do something
		if (Input.GetMouseButtonDown (0))
		{
			if (btn1.GetScreenRect().Contains(Input.mousePosition) == true)
			{
				GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[0]);
			}
			if (btn2.GetScreenRect().Contains(Input.mousePosition) == true)
			{
				GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[1]);
				
			}
			if (btn3.GetScreenRect().Contains(Input.mousePosition) == true)
			{
				GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[2]);
			}
			if (btn4.GetScreenRect().Contains(Input.mousePosition) == true)
			{
				GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[3]);
				
			}
			if (btn5.GetScreenRect().Contains(Input.mousePosition) == true)
			{
				GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[4]);
				
			}
			if (btn6.GetScreenRect().Contains(Input.mousePosition) == true)
			{
				GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[5]);
				
			}
		}
	}
}
