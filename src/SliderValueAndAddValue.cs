/*
 * Animates a UISlider toward a target value, then grows a second amount through UISlider.AddValue
 * up to a buffer value. Both phases move in fixed steps of 0.04 per frame, so the duration depends
 * on frame rate. Init starts the animation and needs Awake to have found the slider.
 */
using UnityEngine;
using net_pb;

public class SliderValueAndAddValue : MonoBehaviour
{ 
    public UILabel SliderLabel;
    UISlider ValueSlider;
    bool StartChangValue = false;

    float ThisValue;
    float AddValue;
    float BufferValue;

    float Speed = 0.04f;

    void Awake()
    {
        StartChangValue = false;
        ValueSlider = gameObject.GetComponent<UISlider>();
    }
    void Update()
    {
        if(StartChangValue)
        {
            // Overshoot is clamped to the target, so the value becomes exactly equal and the
            // buffer phase can start. Moving from 0.2 toward 0.3 goes 0.24, 0.28, then 0.3.
            if(ValueSlider.value>ThisValue)
            {
                ValueSlider.value -= Speed;
                if(ValueSlider.value<ThisValue)
                {
                    ValueSlider.value = ThisValue;
                }
            }
            else if(ValueSlider.value<ThisValue)
            {
                ValueSlider.value += Speed;
                if(ValueSlider.value>ThisValue)
                {
                    ValueSlider.value = ThisValue;
                }
            }
            else
            {
                // The last step can pass BufferValue for one frame before it is set exactly and
                // the animation stops. With a buffer of 0.1, it reaches 0.12 first.
                if(AddValue<BufferValue)
                {
                    AddValue+=Speed;
                    ValueSlider.AddValue(AddValue);
                }
                else
                {
                    AddValue = BufferValue;
                    ValueSlider.AddValue(AddValue);
                    StartChangValue = false;
                }
            }
        }
    }
    public void Init(float SliderValue ,float BufferValue,UILabel SliderLabel)
    {
        AddValue = 0;
        this.BufferValue = BufferValue;
        ThisValue = SliderValue;
        ValueSlider.AddValue(0);
        this.SliderLabel = SliderLabel;
        StartChangValue = true;
    }
}
