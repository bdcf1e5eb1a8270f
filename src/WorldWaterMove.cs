/*
 * Makes this object trail its Target with a damped copy of the Target's movement. Start snaps it
 * onto the Target's world position. After that, each frame adds the Target's local x/y change
 * since the last frame, scaled by SpeedX and SpeedY. Z is left unchanged.
 */
using UnityEngine;

public class WorldWaterMove : MonoBehaviour {

    public GameObject Target;
    Vector3 LastPosition;
    Vector3 CurrentPosition;
    Vector3 MoveVector3;
    float MoveX;
    float MoveY;
    public float SpeedX;
    public float SpeedY;

	// Use this for initialization
	void Awake () {
        // Awake runs after serialized fields load, so these 0.8 factors replace any inspector
        // values; the object moves 80% as far as the Target.
        SpeedX = 0.8f;
        SpeedY = 0.8f;
	}

    void Start()
    {
        // Target is used here without the null check that Update has, so it must be assigned
        // before Start.
        gameObject.transform.position = Target.transform.position;
        LastPosition = Target.transform.localPosition;
        CurrentPosition = Target.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (Target != null)
            ifMove();
    }


    void ifMove()
    {
        LastPosition = CurrentPosition;
        CurrentPosition = Target.transform.localPosition;

        if (LastPosition != CurrentPosition)
        {
           
            MoveX = (CurrentPosition.x - LastPosition.x) * SpeedX;

            MoveY = (CurrentPosition.y - LastPosition.y) * SpeedY;

            MoveVector3 = new Vector3(MoveX, MoveY,0);

            gameObject.transform.localPosition += MoveVector3;
        }

    }
}
