using UnityEngine;

public class SetLayerCtrl : MonoBehaviour
{
    public LayerMask Layer;

    void Awake()
    {
        // This assigns the mask's raw bit value as a layer index, so it works only for the mask
        // values that equal the intended layer number.
        this.gameObject.layer = Layer.value;
    }

    void Update()
    {
        if (gameObject.layer != Layer.value)
        {
            this.gameObject.layer = Layer.value;
        }
    }
}
