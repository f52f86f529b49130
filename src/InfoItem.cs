/*
 * Tracks a player or AI vehicle's progress in race mode (Mode 4) and disables itself in other
 * modes. Node triggers advance the checkpoint counter and the next target, and the finish trigger
 * ends the race for that vehicle. Update publishes the player's position or shows an AI's ordinal
 * label, and measures the distance to the current target; postionItem is read here but never
 * computed.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoItem : MonoBehaviour {
    public Transform target;
    public int postionItem;
    public Text ShowInfoText;
    private int tempPostionItem;
    public bool isPlayer;
    private string tagNode = "Node";
    private string tagFinishPoint = "finishPoint";
    private Transform nextNode;
    /// <summary>
    /// Highest accepted checkpoint number; the player's finish counts only once this is above 100.
    /// </summary>
    public int crossCheckPointCounter;
    private NodeCounter nodeCounter;
    public VehicleControl vehicleControl;
    public AIVehicle aIVehicle;
    public Rigidbody vehicleRigidbody;
    private bool isFinishedCross;
    public float distance;
    
	void Start () {
        if (GlobalConstant.Mode!=4)
        {
            // Disabling stops Update, though Unity still sends trigger messages to disabled
            // behaviours.
            enabled = false;
        }
	}



    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(tagNode))
        {
            nodeCounter = other.gameObject.GetComponent<NodeCounter>();

            if (isPlayer)
            {
                // The player's node is rejected when it is behind the counter or more than 10
                // ahead. With the counter at 20, node 18 or 35 sets the wrong-way flag, and node
                // 25 clears it and becomes the new counter.
                if (nodeCounter.CheckPointNum < crossCheckPointCounter || (nodeCounter.CheckPointNum - crossCheckPointCounter) > 10)
                {
                    GlobalConstant.isWorngWay = true;

                }
                else
                {
                    GlobalConstant.isWorngWay = false;
                    crossCheckPointCounter = nodeCounter.CheckPointNum;
                }
               
            }
           
            // AI vehicles take every node's number without the wrong-way check, until they cross
            // the finish.
            if (!isPlayer && !(isFinishedCross))
            {
                crossCheckPointCounter = nodeCounter.CheckPointNum;
            }
           
            
            // The target moves to the node's successor and stays on the current one when there is
            // none.
            if (nodeCounter.node.nextNode != null)
            {
                target = nodeCounter.node.nextNode;
            }
        }
        if (other.gameObject.CompareTag(tagFinishPoint))
        {
            if(isPlayer)
            {
                // Success needs the right direction and a counter above 100; the race camera is
                // swapped and drag 1 slows the player's car.
                if (!(GlobalConstant.isWorngWay) && crossCheckPointCounter > 100)
                {
                    AIContoller.manager.vehicleCamera.gameObject.SetActive(false);
                    aIVehicle.LastCamera.SetActive(true);
                    GlobalConstant.isGameSuccess = true;
                    aIVehicle.enabled = false;
                    vehicleRigidbody.drag = 1;
                }
                
            }else
            {
                // An AI finishing hides its label, stops driving and gets drag 3 so it coasts to a
                // stop.
                isFinishedCross = true;
                ShowInfoText.enabled = false;
                aIVehicle.enabled = false;
                vehicleRigidbody.drag = 3;
            }
          
        }
    }
    void Update()
    {
        if (GlobalConstant.Mode == 4)
        {
            if (isPlayer)
            {
                GlobalConstant.playerRank = postionItem;
            }
            if (!isPlayer)
            {
                // The label is rebuilt only when the position changes; 1, 2 and 3 get st, nd and
                // rd, and anything else gets th, so 4 shows as 4th.
                if (tempPostionItem != postionItem)
                {
                    tempPostionItem = postionItem;
                    if (postionItem == 1)
                    {
                        ShowInfoText.text = postionItem + "st";
                    }
                    else if (postionItem == 2)
                    {
                        ShowInfoText.text = postionItem + "nd";

                    }
                    else if (postionItem == 3)
                    {
                        ShowInfoText.text = postionItem + "rd";
                    }
                    else
                    {
                        ShowInfoText.text = postionItem + "th";
                    }

                }
            }
            if (target != null)
            {
                distance = Vector3.Distance(target.transform.position, transform.position);
            }


        }
    }
}
