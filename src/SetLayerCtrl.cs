using UnityEngine;

public class SetLayerCtrl : MonoBehaviour
{
    public LayerMask Layer;

    void Awake()
    {
        // This assigns the index of the lowest layer selected in the mask.
        this.gameObject.layer = LayerIndex();
    }

    private int LayerIndex()
    {
        int mask = Layer.value;
        for (int i = 0; i < 32; i++)
        {
            if ((mask & (1 << i)) != 0) return i;
        }
        return 0;
    }

    void Update()
    {
        if (gameObject.layer != LayerIndex())
        {
            this.gameObject.layer = LayerIndex();
        }
    }
}
