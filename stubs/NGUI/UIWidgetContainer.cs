// Replaces NGUI's UIWidgetContainer: the common base of the containers and controls (UIGrid, UITable, UIButton, ...).
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
