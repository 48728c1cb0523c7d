using UnityEngine;

// Tells the player which login bonus was received.
public class LoginBonusDialog : MonoBehaviour
{
    public UILabel message;
}
