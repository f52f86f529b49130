/*
 * Trigger-driven waypoint whose inspector flags decide how it reacts when the player or a
 * "P_Vehicle" enters it: show dialogue, award coins, pick up or drop a passenger, load a weapon
 * box, or start a screen fade. Completing a point activates every nextPoint object and usually
 * points the ArrowManager at nextPoint[0], chaining points into a route. FadeIn starts the fade
 * and schedules FadeOut three seconds later. FadeOut then does the scene swap: moving the player,
 * toggling gym, club and house interiors, switching touch zones, freezing or releasing cars, and
 * starting exercise animations. player, body and arrowManager are captured on entry and read only
 * in that delayed FadeOut.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;

public class GuideText : MonoBehaviour
{
	/// <summary>
	/// Key for Data.Instance Get/SetAchivementPoint, so a dialogue point adds to the achievement
	/// counters only while its stored flag is still false.
	/// </summary>
	public int Id;
	/// <summary>
	/// Handed to guidController before ShowText, replacing whatever sentences it held.
	/// </summary>
	public string[] sentenceList;
	public bool isDialoguePoint = true;
	public GameObject particle;
	public GuidController guidController;
	public GameObject continubtn;
	public bool isMoneyRecieve;
	/// <summary>
	/// Added to the stored coins when isMoneyRecieve is set; with the default of 200, a balance of
	/// 500 becomes 700.
	/// </summary>
	public int moneyGive = 200;
	public bool isPassengerPoint;
	public bool isPizzaShop;
	public bool isPassengerDrop;
	public bool isFadeScreen;
	public bool isWeaoponPickUpPoint;
	public bool isClubePoint;
	public bool isMainControl;
	public bool isExercisePoint;
	/// <summary>
	/// Every entry is activated when this point completes, and element 0 becomes the arrow target,
	/// so the arrow branches index it directly.
	/// </summary>
	public GameObject[] nextPoint;
	public AIPassenger aiPassenger;
	public FadeInFadeOut fadeInOut;
	/// <summary>
	/// Assigned only at a weapon pickup point; FadeOut makes this vehicle dynamic again only when
	/// it is non-null.
	/// </summary>
	Rigidbody body;
	public bl_MiniMapItem mapIcon;

    public bool isArrowHide;

    public TouchController touchControl;

	[Header("Exercise_Config")]
	public bool isBicep;
	public bool isRunning;
	public bool isWeight;
	public bool isPushUp;
	/// <summary>
	/// Element 0 is the teleport pose used by the gym, club and exit branches and by each exercise
	/// in FadeOut.
	/// </summary>
	public Transform[] exercisePoint;
	/// <summary>
	/// Captured in OnTriggerEnter and read by FadeOut three seconds later, so the trigger must fire
	/// before the fade callback runs.
	/// </summary>
	Transform player;
	Animator playerAnim;

	[Header("GymDoor_Config")]
	public bool isGymDoor;
	public bool isGymDoorExit;
	public GameObject GymInterior;
	public GameController gameController;
	public GameObject AIcontroller;
	public CreateAI creatAI;

	[Header("Club_Config")]
	public GameObject clubInterior;
	public bool isClubePointExit;
	public bool isShowRoomPoint;
	public CarActivationController carActivationController;
	/// <summary>
	/// Vehicle bodies frozen with isKinematic while the player is inside an interior, and released
	/// by the exit branches.
	/// </summary>
	public Rigidbody[] cars;
    public SoundManger soundManager;

	[Header("House_Config")]
	public bool isDoorPoint;
	public bool isExitDoor;
	public bool isEnterDoor;
	public GameObject houseInetrior;
	/// <summary>
	/// Element 0 is where both house-door branches place the player.
	/// </summary>
	public Transform[] playerPosition;
    ArrowManager arrowManager;

    /// <summary>
    /// Scratch vector used to lift each car before it becomes dynamic again.
    /// </summary>
    Vector3 position;

    /// <summary>
    /// The tag checks are separate ifs rather than else-if, so a point with several flags runs
    /// every matching branch; a gym door that also keeps isDialoguePoint true runs both the fade
    /// and the dialogue code.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && isDoorPoint)
        {
            // Door points freeze every listed car and start the fade; the isExitDoor or
            // isEnterDoor branch in FadeOut then decides whether the cars are released.
            for (int i = 0; i < cars.Length; i++)
            {
                cars[i].isKinematic = true;
            }
            FadeIn();
            player = other.transform;
        }
        if (other.gameObject.tag == "Player")
        {
            if (isGymDoor || isClubePoint)
            {
                if (isGymDoor)
                {
                    AchievementUpdater.Instance.Add("GO TO FITNESS", 1);
                }
                if (isClubePoint)
                {
                    AchievementUpdater.Instance.Add("GO FOR DANCE", 1);
                }
                FadeIn();
                player = other.transform;
                // Shooting is switched off and guns hidden before the player is moved into the gym
                // or club interior.
                GlobalConstant.isShootControlOn = false;
                other.GetComponent<ThirdPersonUserControl>().HideAllGuns();
                if (nextPoint != null)
                {
                    for (int i = 0; i <= nextPoint.Length - 1; i++)
                    {
                        nextPoint[i].SetActive(true);
                    }
                }
                other.GetComponent<ArrowManager>().target = nextPoint[0].transform;
            }
            
        }
        if (other.gameObject.tag == "Player")
        {
            if (isGymDoorExit || isClubePointExit)
            {
                FadeIn();
                player = other.transform;
                // Cached because FadeOut retargets this player's arrow after the teleport, when
                // the collider is no longer at hand.
                arrowManager = other.GetComponent<ArrowManager>();
            }
        }
       if (other.gameObject.tag == "Player" && isExercisePoint)
        {
            FadeIn();
            player = other.transform;
            // Cached so FadeOut can set the exercise animator bools on the same player.
            playerAnim = other.GetComponent<Animator>();
            if (nextPoint != null)
            {
                for (int i = 0; i <= nextPoint.Length - 1; i++)
                {
                    nextPoint[i].SetActive(true);
                }
            }
            
        }

        if (other.gameObject.tag == "Player" && isDialoguePoint)
        {
            
            // The achievement counters advance only the first time this Id is recorded; later
            // visits skip both Add calls.
            if(!Data.Instance.GetAchivementPoint(Id))
            {
                Data.Instance.SetAchivementPoint(Id, true);
                AchievementUpdater.Instance.Add("FIND ALL POINT", 1);
                AchievementUpdater.Instance.Add("COMPLETE LEVEL 5", 1);
            }

           
			// Passenger, drop and pickup points are left to the vehicle branch, so dialogue runs
			// only when none of the three flags is set.
			if(!isPassengerPoint && !isPassengerDrop && !isWeaoponPickUpPoint)
			{
				mapIcon.HideItem ();
				guidController.btnSkip.SetActive(true);
				GlobalConstant.isguide = true;
				// Zeroing Forward and making the body kinematic holds the player in place while
				// the guide text is shown.
				other.GetComponent<Animator>().SetFloat("Forward", 0f);
				other.GetComponent<Rigidbody>().isKinematic = true;
				particle.SetActive(false);
				// Disabling the collider stops the point from firing again, so rewards and
				// dialogue happen once per activation.
				GetComponent<SphereCollider>().enabled = false;
				guidController.sentenceList = sentenceList;
				guidController.ShowText();
                if (nextPoint != null && nextPoint.Length > 0)
                    other.GetComponent<ArrowManager>().target = nextPoint[0].transform;
				if(isMoneyRecieve)
				{
					
					int money = Data.Instance.GetCoins();
					money += moneyGive;
					Data.Instance.SetCoins(money);
					// The label is refreshed from the stored value after the write, so it shows
					// what Data now holds.
					GameUI.Instance.panels.money.text = Data.Instance.GetCoins() + "";

				}
				if (nextPoint != null)
				{
					for (int i = 0; i <= nextPoint.Length - 1; i++)
					{
						nextPoint [i].SetActive (true);
					}
				}

				if(isShowRoomPoint)
				{
					carActivationController.ShowBuyPoint ();
				}
				if(isPizzaShop)
				{
					other.GetComponent<ArrowManager> ().BagOn ();
				}
				if (isFadeScreen)
				{
					FadeIn();
				}
			}

        }
		// Vehicle branch: it hides the map icon for any P_Vehicle, but acts further only when a
		// passenger, drop or weapon pickup flag is set.
		if (other.gameObject.tag == "P_Vehicle")
		{
			mapIcon.HideItem ();
			if(isPassengerPoint || isPassengerDrop|| isWeaoponPickUpPoint)
			{
				
				if (isWeaoponPickUpPoint) {
					other.GetComponent<CarComponents>().weaponBoxes.SetActive(true);
					body = other.GetComponent<Rigidbody> ();
				} 
				// Kinematic plus zero velocity brings the car to a dead stop at the point.
				other.GetComponent<Rigidbody>().isKinematic = true;
				particle.SetActive(false);
				GetComponent<SphereCollider>().enabled = false;
                other.GetComponent<Rigidbody>().velocity = Vector3.zero;
                if (isMoneyRecieve)
                {

                    int money = Data.Instance.GetCoins();
                    money += moneyGive;
                    Data.Instance.SetCoins(money);
                }
                if (nextPoint != null)
                {
                    for (int i = 0; i <= nextPoint.Length - 1; i++)
                    {
                        nextPoint[i].SetActive(true);
                    }
                }

                // isArrowHide hides the arrow instead of retargeting it to nextPoint[0].
                if (isArrowHide)
                {
                    GameController.Instance.arrowManager.arrow.SetActive(false);
                }
                else
                {
                    GameController.Instance.arrowManager.target = nextPoint[0].transform;
                }
                // Pickup routes this point's AI passenger to the second door, seat and door handle
                // of the car that entered, and sets both global passenger flags.
                if (isPassengerPoint)
				{
					GlobalConstant.passengerInCar = true;
                    GlobalConstant.isTagChanged = true;
                    aiPassenger.enabled = true;
					aiPassenger.doorPoint = other.GetComponent<CarComponents>().door2nd;
					aiPassenger.sitPoint = other.GetComponent<CarComponents>().sitPoint2;
					aiPassenger.triggerHandle = other.GetComponent<CarComponents>().handleTrigger2;
				}

				// Drop enables the first AIPassenger found in the scene and clears both global
				// passenger flags.
				if (isPassengerDrop)
				{
					FindObjectOfType<AIPassenger>().enabled = true;
					GlobalConstant.passengerInCar = false;
                    GlobalConstant.isTagChanged = false;

				}
				if (isFadeScreen)
				{
					FadeIn();
				}
				
			}

		}
		
    }
	/// <summary>
	/// The string passed to Invoke must match the FadeOut method name; the 3 second delay is how
	/// long the fade runs before the scene changes.
	/// </summary>
	void FadeIn()
	{
		
		fadeInOut.FadeIn();
		Invoke("FadeOut", 3f);
	}
	void FadeOut()
	{
        fadeInOut.FadeOut();
        // Releases the weapon-pickup vehicle frozen in the vehicle branch.
        if (body != null)
        {
            body.isKinematic = false;
        }

        // Main controls: zone 2 is enabled only if at least one gun is purchased; zones 3 to 6 are
        // enabled and zone 9 is disabled.
        if (isMainControl && touchControl !=null)
        {
           
            int[] purchasedGuns = Data.Instance.GetPurchaseGunsList();
            if (purchasedGuns.Length > 0)
            {
                touchControl.touchZones[2].disableGui = false;
                touchControl.touchZones[2].enableGetButton = true;
            }

            touchControl.touchZones[3].disableGui = false;
            touchControl.touchZones[3].enableGetButton = true;
            touchControl.touchZones[4].disableGui = false;
            touchControl.touchZones[4].enableGetButton = true;
            touchControl.touchZones[5].disableGui = false;
            touchControl.touchZones[5].enableGetButton = true;
            touchControl.touchZones[6].disableGui = false;
            touchControl.touchZones[6].enableGetButton = true;
            touchControl.touchZones[9].disableGui = true;
            touchControl.touchZones[9].enableGetButton = false;

        }
        
        // Club: zones 0 to 6 and 8 are disabled and zone 9 is enabled.
        if (isClubePoint && touchControl != null)
        {
            GlobalConstant.isShootControlOn = false;
            touchControl.touchZones[0].disableGui = true;
            touchControl.touchZones[0].enableGetButton = false;
            touchControl.touchZones[1].disableGui = true;
            touchControl.touchZones[1].enableGetButton = false;
            touchControl.touchZones[2].disableGui = true;
            touchControl.touchZones[2].enableGetButton = false;
            touchControl.touchZones[3].disableGui = true;
            touchControl.touchZones[3].enableGetButton = false;
            touchControl.touchZones[4].disableGui = true;
            touchControl.touchZones[4].enableGetButton = false;
            touchControl.touchZones[5].disableGui = true;
            touchControl.touchZones[5].enableGetButton = false;
            touchControl.touchZones[6].disableGui = true;
            touchControl.touchZones[6].enableGetButton = false;
            touchControl.touchZones[8].disableGui = true;
            touchControl.touchZones[8].enableGetButton = false;
            touchControl.touchZones[9].disableGui = false;
            touchControl.touchZones[9].enableGetButton = true;
        }
        // Gym: zones 0 to 6 and 8 are disabled, and zone 9 is left as it was.
        if (isGymDoor && touchControl !=null)
        {

            touchControl.touchZones[0].disableGui = true;
            touchControl.touchZones[0].enableGetButton = false;
            touchControl.touchZones[1].disableGui = true;
            touchControl.touchZones[1].enableGetButton = false;
            touchControl.touchZones[2].disableGui = true;
            touchControl.touchZones[2].enableGetButton = false;
            touchControl.touchZones[3].disableGui = true;
            touchControl.touchZones[3].enableGetButton = false;
            touchControl.touchZones[4].disableGui = true;
            touchControl.touchZones[4].enableGetButton = false;
            touchControl.touchZones[5].disableGui = true;
            touchControl.touchZones[5].enableGetButton = false;
            touchControl.touchZones[6].disableGui = true;
            touchControl.touchZones[6].enableGetButton = false;
            touchControl.touchZones[8].disableGui = true;
            touchControl.touchZones[8].enableGetButton = false;
        }
        // Entering the gym or club deactivates this point, teleports the player, stops AI
        // creation, freezes the cars, shows the interior and hides CompleteScene.
        if (isGymDoor || isClubePoint)
        {
			gameObject.SetActive (false);
			player.position = exercisePoint [0].transform.position;
			creatAI.enabled = false;
            for (int i = 0; i < cars.Length; i++)
            {
                cars[i].isKinematic = true;
            }
			if (isClubePoint)
			{

				clubInterior.SetActive (true);
                soundManager.ClubePlay();
			}
			if (isGymDoor)
			{
				GymInterior.SetActive (true);
			}
			gameController.CompleteScene.SetActive (false);
		}
		// Exiting mirrors entry: AI creation and CompleteScene return, the cars are released, the
		// interior is hidden and the cached arrow is aimed at nextPoint[0].
		if (isGymDoorExit  || isClubePointExit)
		{
            gameObject.SetActive (false);
			player.position = exercisePoint [0].transform.position;
			creatAI.enabled = true;
			gameController.CompleteScene.SetActive (true);
            for (int i = 0; i < cars.Length; i++)
            {
                cars[i].isKinematic = false;
            }
            if (isGymDoorExit)
			{
				GymInterior.SetActive (false);
				if (nextPoint != null)
				{
					for (int i = 0; i <= nextPoint.Length - 1; i++)
					{
						nextPoint[i].SetActive (true);
					}
				}
				arrowManager.target = nextPoint [0].transform;
			}
			if (isClubePointExit)
			{
				clubInterior.SetActive (false);
				if (nextPoint != null)
				{
					for (int i = 0; i <= nextPoint.Length - 1; i++)
					{
						nextPoint[i].SetActive (true);
					}
				}
                arrowManager.target = nextPoint[0].transform;
                soundManager.GamePlay();
			}
		}

       // Exercise: most zones and stick 0 are disabled and only zone 10 stays enabled.
       if( isExercisePoint)
        {
			if (touchControl != null)
			{
				GlobalConstant.isShootControlOn = false;
				touchControl.touchZones [0].disableGui = true;
				touchControl.touchZones [0].enableGetButton = false;
				touchControl.touchZones [1].disableGui = true;
				touchControl.touchZones [1].enableGetButton = false;
				touchControl.touchZones [2].disableGui = true;
				touchControl.touchZones [2].enableGetButton = false;
				touchControl.touchZones [3].disableGui = true;
				touchControl.touchZones [3].enableGetButton = false;
				touchControl.touchZones [4].disableGui = true;
				touchControl.touchZones [4].enableGetButton = false;
				touchControl.touchZones [5].disableGui = true;
				touchControl.touchZones [5].enableGetButton = false;
				touchControl.touchZones [6].disableGui = true;
				touchControl.touchZones [6].enableGetButton = false;
				touchControl.touchZones [8].disableGui = true;
				touchControl.touchZones [8].enableGetButton = false;
				touchControl.touchZones [9].disableGui = true;
				touchControl.touchZones [9].enableGetButton = false;
				touchControl.touchZones [10].disableGui = false;
				touchControl.touchZones [10].enableGetButton = true;
				touchControl.sticks [0].disableGui = true;
				touchControl.sticks [0].enableGetAxis = false;

			}

            // Each exercise flag snaps the player to exercisePoint[0]'s pose and sets its animator
            // bool; bicep and weight also set a global equipment flag.
            if (isBicep)
			{
				player.position = exercisePoint [0].transform.position;
				player.rotation = exercisePoint [0].transform.rotation;
				playerAnim.SetBool ("exbicep", true);
				GlobalConstant.isBicepEquipment = true;
			}
            if (isWeight)
            {
				player.position = exercisePoint [0].transform.position;
				player.rotation = exercisePoint [0].transform.rotation;
				playerAnim.SetBool ("exweight", true);
				GlobalConstant.isWeightEquipment = true;
            }
            if (isRunning)
            {
				player.position = exercisePoint [0].transform.position;
				player.rotation = exercisePoint [0].transform.rotation;
				playerAnim.SetBool ("exrunning", true);
            }
        }
        // Exit door: each car is raised 0.3 units before it becomes dynamic again, so a car at y
        // 1.0 is released at y 1.3.
        if (isExitDoor)
        {
            if (nextPoint != null)
            {
                for (int i = 0; i <= nextPoint.Length - 1; i++)
                {
                    nextPoint[i].SetActive(true);
                }
            }
			gameObject.SetActive (false);
            houseInetrior.SetActive(false);
            gameController.SceneActive();
            player.gameObject.transform.position = playerPosition[0].transform.position;
            for (int i = 0; i < cars.Length; i++)
            {
                position = cars[i].GetComponent<Transform>().position;
                position.y = position.y + 0.3f;
                cars[i].GetComponent<Transform>().position = position;
                cars[i].isKinematic = false;
            }
		}
        if (isEnterDoor)
        {
            if (nextPoint != null)
            {
                for (int i = 0; i <= nextPoint.Length - 1; i++)
                {
                    nextPoint[i].SetActive(true);
                }
            }
            gameObject.SetActive(false);
            houseInetrior.SetActive(true);
            for (int i = 0; i < cars.Length; i++)
            {
                cars[i].isKinematic = true;
            }
            // Entering the house destroys CompleteScene outright, while the gym and club branches
            // only deactivate it.
            Destroy(gameController.CompleteScene);
            player.gameObject.transform.position = playerPosition[0].transform.position;
		}
	}
}
