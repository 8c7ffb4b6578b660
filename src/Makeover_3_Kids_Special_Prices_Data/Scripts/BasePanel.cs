using UnityEngine;

// The base of every panel that GameNavigationController pushes.
public class BasePanel : MonoBehaviour
{
}
