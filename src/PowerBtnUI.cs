/*
 * Plays a two-stage power-gain effect and opens the power panel on click. Start stores the last
 * started instance as Instance and hides both effect objects. PlayAddEffect shows PowerAdd; after
 * DealyShowTime seconds PlaySecondEffect shows PowerShow, and 1.5 seconds later both are hidden
 * again.
 */
using UnityEngine;

public class PowerBtnUI : MonoBehaviour
{
    public GameObject PowerAdd;
    public GameObject PowerShow;
    public float DealyShowTime = 0.5f;

    private static PowerBtnUI _instance;

    public static PowerBtnUI Instance{get { return _instance; }}
    void Start()
    {
        _instance = this;
        if (null != PowerAdd && PowerAdd.activeSelf)
            PowerAdd.SetActive(false);
        if (null != PowerShow && PowerShow.activeSelf)
            PowerShow.SetActive(false);
    }

    public void PlayAddEffect()
    {
        if (null != PowerAdd)
        {
            PowerAdd.SetActive(true);
            ParticleSystem ps = PowerAdd.GetComponent<ParticleSystem>();
            if(null!=ps)
                ps.Play(true);
        }
        // Invoke finds methods by name, so renaming PlaySecondEffect or SetEffectUnactive breaks
        // the chain with no compile error.
        Invoke("PlaySecondEffect",DealyShowTime);
    }

    private void PlaySecondEffect()
    {
        if (null != PowerShow)
        {
            PowerShow.SetActive(true);
            ParticleSystem ps = PowerShow.GetComponent<ParticleSystem>();
            if (null != ps)
                ps.Play(true);
        }
        Invoke("SetEffectUnactive",1.5f);
    }

    private void SetEffectUnactive()
    {
        if (null != PowerAdd && PowerAdd.activeSelf)
            PowerAdd.SetActive(false);
        if (null != PowerShow && PowerShow.activeSelf)
            PowerShow.SetActive(false);
    }

    private void OnClick()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PowerUp/PowerUI");
    }
}
