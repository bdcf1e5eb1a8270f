// Replaces NGUI's UISlider (the project's own variant): a progress bar that is dragged, with an added
// part shown past its value (AddValue) and a callback when pressed.
public class UISlider : UIProgressBar
{
	public OnDragFinished onDragPressed;

	private float mAddValue;

	// The part shown past the value, as a fraction of the whole bar.
	public void AddValue(float add)
	{
		mAddValue = add;
	}
}
