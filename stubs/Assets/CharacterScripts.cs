// Stand-ins for the head-look and Standard Assets character scripts: the game only enables and
// disables them, so they do nothing.
using UnityEngine;

public class HeadLookController : MonoBehaviour
{
}

public class ThirdPersonCharacter : MonoBehaviour
{
}
