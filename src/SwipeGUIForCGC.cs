/*
 * Draws one numbered item of the store's swipe list and handles its buy or exchange button. The
 * item index comes from the GameObject name, and the item sits in three nested GUI groups: the
 * SwipeManagerForCGC window, an offset along x or y taken from the transform, and the item
 * rectangle. SelectedStrip picks what is drawn: the Gold and Cash strips start an in-app purchase
 * for an SKU chosen by index, while the Convert strip trades stored gold for cash in PlayerPrefs.
 * When the player lacks the gold for a trade, the list switches to the Gold strip and StorePage
 * highlights its gold button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class SwipeGUIForCGC : MonoBehaviour
{
	public int GuiDepth = 1;
	Transform mytransform;
	int index;
	float alpha;
	int NumOfChapter = 1;
	public float WidthOfGUITexture;
	public float HeightOfGUITexture;

	//Adjust Glow for the Chapter Select Items
	public float GlowOffsetX;
	public float GlowOffsetY;
	public float GlowWidth;
	public float GlowHeight;

	public Texture buyBtnCash, cashMoneySym, GoldSym, NoAds, DiscountOffer_Cash, DiscountOffer_Gold;
	public string cashStripText, goldStripText, convertStripText;
	public Texture buyBtnConvert, GoldSym_Convert, CashSym_Convert;
	public Texture buyBtnGold;

	public float cash_StripText_X, cash_StripText_Y, gold_StripText_X, gold_StripText_Y, discountOffer_X,discountOffer_Y;

	StorePage storePage;

	void Start ()
	{
		mytransform = transform;
		// The name must parse as an integer; it indexes the strip texture arrays and picks the SKU
		// or exchange tier.
		index = int.Parse (mytransform.name);
	
		// Needs an active GameObject named StorePage with a StorePage component when Start runs;
		// the exchange branch uses it to refresh texts and highlight the gold button.
		storePage = GameObject.Find ("StorePage").GetComponent<StorePage> ();
	}

	public float x1;
	public float x2;

	void OnGUI ()
	{
		// Sets the draw order among OnGUI scripts; a lower depth draws on top.
		GUI.depth = GuiDepth;
		// Three BeginGroup calls are made on every path and closed by the three EndGroup calls at
		// the end; coordinates below are relative to the innermost group.
		GUI.BeginGroup (ScaleController.scaledRect (SwipeManagerForCGC.SharedInstance.x1, SwipeManagerForCGC.SharedInstance.x2, SwipeManagerForCGC.SharedInstance.x3, SwipeManagerForCGC.SharedInstance.x4));

		// Horizontal lists shift each item by its transform x, vertical lists by its transform y.
		if (SwipeManagerForCGC.SharedInstance.HorizontalSlide == true) {
				GUI.BeginGroup (ScaleController.scaledRect (mytransform.position.x, 0, ScaleController.DesignWidth, ScaleController.DesignHeight));
		} else {
			GUI.BeginGroup (ScaleController.scaledRect (0, mytransform.position.y, ScaleController.DesignWidth, ScaleController.DesignHeight));
		}



		Rect rect = new Rect (0f, 0f, WidthOfGUITexture, HeightOfGUITexture);
		GUI.BeginGroup (rect);
		// SelectedStrip is compared as a string; any value other than Gold, Cash or Convert draws
		// only the empty groups.
		if (SwipeManagerForCGC.SharedInstance.SelectedStrip == "Gold") {
				//Draw main Banner
					GUI.DrawTexture (ScaleController.scaledRect (rect), SwipeManagerForCGC.SharedInstance.GoldStrip [index]);

					GUI.Label (ScaleController.scaledRect (gold_StripText_X, gold_StripText_Y, 500, 20), goldStripText, SwipeManagerForCGC.SharedInstance.guiStyle);

					GUI.DrawTexture (ScaleController.scaledRect (130.0f, -5.77f, GoldSym.width, GoldSym.height), GoldSym);

					if (DiscountOffer_Gold)
						GUI.DrawTexture (ScaleController.scaledRect (discountOffer_X, discountOffer_Y, DiscountOffer_Gold.width, DiscountOffer_Gold.height), DiscountOffer_Gold);

					if (NoAds) {
							GUI.DrawTexture (ScaleController.scaledRect (170.0f, 0.0f, NoAds.width, NoAds.height), NoAds);
					}
					if (GUI.Button (ScaleController.scaledRect (509.4f, -2.79f, 131, 78), buyBtnGold, GUIStyle.none)) {
						
						print ("Gold" + index + "Clicked");
							// Gold items use SKU entries from position 8 on, so gold item 2 buys
							// allSkus[10]; cash items use allSkus[index] directly.
							GoogleIAB.purchaseProduct (OBMENOInApps.Instance.allSkus [8 + index]);
					}
		} else if (SwipeManagerForCGC.SharedInstance.SelectedStrip == "Cash") {
				GUI.DrawTexture (ScaleController.scaledRect (rect), SwipeManagerForCGC.SharedInstance.CashStrip [index]);

					GUI.Label (ScaleController.scaledRect (cash_StripText_X, cash_StripText_Y, 500, 20), cashStripText, SwipeManagerForCGC.SharedInstance.guiStyle);

					GUI.DrawTexture (ScaleController.scaledRect (102.19f, -6.19f, cashMoneySym.width, cashMoneySym.height),	cashMoneySym);

					if (DiscountOffer_Cash)
						GUI.DrawTexture (ScaleController.scaledRect (discountOffer_X, discountOffer_Y, DiscountOffer_Cash.width, DiscountOffer_Cash.height), DiscountOffer_Cash);

					if (NoAds) {
						GUI.DrawTexture (ScaleController.scaledRect (170.0f, 0.0f, NoAds.width, NoAds.height), NoAds);
					}

					if (GUI.Button (ScaleController.scaledRect (509.4f, -2.79f, 131, 78), buyBtnCash, GUIStyle.none)) {
							print ("Cash+" + index + "clicked");
							GoogleIAB.purchaseProduct (OBMENOInApps.Instance.allSkus[index]);

					}
		} else if (SwipeManagerForCGC.SharedInstance.SelectedStrip == "Convert") {
				GUI.DrawTexture (ScaleController.scaledRect (rect), SwipeManagerForCGC.SharedInstance.ConvertStrip [index]);

						GUI.DrawTexture (ScaleController.scaledRect (213.32f, -4.68f, GoldSym_Convert.width, GoldSym_Convert.height),
				                 GoldSym_Convert);

						GUI.DrawTexture (ScaleController.scaledRect (422.64f, 10.64f, 60, 52),
				                 CashSym_Convert);
						GUI.Label (ScaleController.scaledRect (138.6f, 27.12f, 500, 20), convertStripText, SwipeManagerForCGC.SharedInstance.convertTextStyle);

			if (GUI.Button (ScaleController.scaledRect (509.4f, -2.79f,131,78), buyBtnConvert, GUIStyle.none)) 
				{
					// check if user has enough gold to exchange
					if(index == 0)
					{
						// Each tier trades gold for cash at 200 cash per gold: 5 for 1000, 10 for
						// 2000, 25 for 5000, 50 for 10000, 100 for 20000, 250 for 50000, 500 for
						// 100000, 1000 for 200000 and 2000 for 400000.
						int clodInBank = PlayerPrefs.GetInt(GameEnums.goldInTheBank);
						
						if(clodInBank >= 5)
						{
							// Subtracts the gold and adds the cash in PlayerPrefs; both writes
							// happen only after the balance check passes.
							PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) - 5);
							PlayerPrefs.SetInt(GameEnums.moneyInTheBank,PlayerPrefs.GetInt(GameEnums.moneyInTheBank) + 1000);
						}else{
							// Not enough gold: switches the list to the Gold strip, which later
							// OnGUI passes draw, and asks StorePage to highlight the gold button.
							SwipeManagerForCGC.SharedInstance.SelectedStrip = "Gold";
							storePage.SetGoldBtnShine();
						}
					}else if(index == 1)
					{
						print ("Convert-" + index + " Clicked");
						int clodInBank = PlayerPrefs.GetInt(GameEnums.goldInTheBank);
						if(clodInBank >= 10)
						{
							PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) - 10);
							PlayerPrefs.SetInt(GameEnums.moneyInTheBank,PlayerPrefs.GetInt(GameEnums.moneyInTheBank) + 2000);
						}else{
							SwipeManagerForCGC.SharedInstance.SelectedStrip = "Gold";
							storePage.SetGoldBtnShine();
						}
					}else if(index == 2)
					{
						print ("Convert-" + index + " Clicked");
						int clodInBank = PlayerPrefs.GetInt(GameEnums.goldInTheBank);
						
						// The balance must cover the whole tier; with 30 gold this tier leaves 5
						// gold and adds 5000 cash, while the 50-gold tier would switch to the Gold
						// strip.
						if(clodInBank >= 25)
						{
							PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) - 25);
							PlayerPrefs.SetInt(GameEnums.moneyInTheBank,PlayerPrefs.GetInt(GameEnums.moneyInTheBank) + 5000);
						}else{
							SwipeManagerForCGC.SharedInstance.SelectedStrip = "Gold";
							storePage.SetGoldBtnShine();
						}
					}else if(index == 3)
					{
						print ("Convert-" + index + " Clicked");
						int clodInBank = PlayerPrefs.GetInt(GameEnums.goldInTheBank);
						if(clodInBank >= 50)
						{
							PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) - 50);
							PlayerPrefs.SetInt(GameEnums.moneyInTheBank,PlayerPrefs.GetInt(GameEnums.moneyInTheBank) + 10000);
						}else{
							SwipeManagerForCGC.SharedInstance.SelectedStrip = "Gold";
							storePage.SetGoldBtnShine();
						}
					}else if(index == 4)
					{
						print ("Convert-" + index + " Clicked");
						int clodInBank = PlayerPrefs.GetInt(GameEnums.goldInTheBank);
						if(clodInBank >= 100)
						{
							PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) - 100);
							PlayerPrefs.SetInt(GameEnums.moneyInTheBank,PlayerPrefs.GetInt(GameEnums.moneyInTheBank) + 20000);
						}else{
							SwipeManagerForCGC.SharedInstance.SelectedStrip = "Gold";
							storePage.SetGoldBtnShine();
						}
					}else if(index == 5)
					{
						print ("Convert-" + index + " Clicked");
						int clodInBank = PlayerPrefs.GetInt(GameEnums.goldInTheBank);
						
						if(clodInBank >= 250)
						{
							PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) - 250);
							PlayerPrefs.SetInt(GameEnums.moneyInTheBank,PlayerPrefs.GetInt(GameEnums.moneyInTheBank) + 50000);
						}else{
							SwipeManagerForCGC.SharedInstance.SelectedStrip = "Gold";
							storePage.SetGoldBtnShine();
						}
					}else if(index == 6)
					{
						print ("Convert-" + index + " Clicked");
						int clodInBank = PlayerPrefs.GetInt(GameEnums.goldInTheBank);
						if(clodInBank >= 500)
						{
							PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) - 500);
							PlayerPrefs.SetInt(GameEnums.moneyInTheBank,PlayerPrefs.GetInt(GameEnums.moneyInTheBank) + 100000);
						}else{
							SwipeManagerForCGC.SharedInstance.SelectedStrip = "Gold";
							storePage.SetGoldBtnShine();
						}
					}else if(index == 7)
					{
						print ("Convert-" + index + " Clicked");
						int clodInBank = PlayerPrefs.GetInt(GameEnums.goldInTheBank);
						if(clodInBank >= 1000)
						{
							PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) - 1000);
							PlayerPrefs.SetInt(GameEnums.moneyInTheBank,PlayerPrefs.GetInt(GameEnums.moneyInTheBank) + 200000);
						}else{
							SwipeManagerForCGC.SharedInstance.SelectedStrip = "Gold";
							storePage.SetGoldBtnShine();
						}
					}else if(index == 8)
					{
						print ("Convert-" + index + " Clicked");
						int clodInBank = PlayerPrefs.GetInt(GameEnums.goldInTheBank);
						if(clodInBank >= 2000)
						{
							PlayerPrefs.SetInt(GameEnums.goldInTheBank, PlayerPrefs.GetInt(GameEnums.goldInTheBank) - 2000);
							PlayerPrefs.SetInt(GameEnums.moneyInTheBank,PlayerPrefs.GetInt(GameEnums.moneyInTheBank) + 400000);
						}else{
							SwipeManagerForCGC.SharedInstance.SelectedStrip = "Gold";
							storePage.SetGoldBtnShine();
						}
					}
					
					// Runs after every Convert click, including failed trades and indexes above 8
					// that match no tier, so the shown balances follow PlayerPrefs.
					storePage.UpdateMoneyGoldTexts();

		}
		}
		GUI.EndGroup ();
		GUI.EndGroup ();
		GUI.EndGroup ();
		// Restores GUI.enabled for GUI code drawn after this item.
		GUI.enabled = true;
	}

	public static int levelIndex;
	private Vector3 firstTouch;
	private Vector3 secTouch;
	private float diffTouch;
	private bool isDirectTouch;
}
