/*
 * Button handler that turns its inappNumber into a purchase on the scene's MyIAPManager, passing a
 * product ID from the shared purchaseIDController table and a value that BuyProductID stores as
 * the coin amount.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
public class InAppPurchased : MonoBehaviour
{
	public int inappNumber;
	private MyIAPManager inAppScript;
	// Use this for initialization
	void Start ()
	{
		// Looks up the manager by object name once, so an active object named "MyIAPManager" must
		// exist before Clicked runs.
		inAppScript = GameObject.Find ("MyIAPManager").GetComponent<MyIAPManager> ();

	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void Clicked ()
	{
		switch (inappNumber) {
		
		case 0:
			inAppScript.BuyProductID (MyIAPManager.purchaseIDController [inappNumber].purchaseID, 100);
			break;
		case 1:
			inAppScript.BuyProductID (MyIAPManager.purchaseIDController [inappNumber].purchaseID, 200);
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			inAppScript.BuyProductID (MyIAPManager.purchaseIDController [2].purchaseID, 0);
			break;
		case 6:
			break;
		case 7:
			break;
		}
	}
	
	
}
