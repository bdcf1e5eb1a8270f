/*
 * Declares an empty VIP detail component with no behaviour.
 */
using UnityEngine;

public class VIPDetail : MonoBehaviour {
}
