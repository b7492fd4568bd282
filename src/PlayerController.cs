/*
 * Moves the player from input set from outside. Each Update turns the stored axes into a direction
 * for Move and Animate. While input is enabled, the axes are used once and zeroed each frame. The
 * sprint flag stays until it is set again. With disable_input set, direction stays zero, so the
 * body brakes and Idle plays.
 */
using Cinemachine;
using UnityEngine;

public class PlayerController : AliveObjectController
{

    public bool disable_input;

    GameObject VCam;

    void Start()
    {
        Init();
    }

    override protected void Init()
    {

        // The loop keeps the last direct child tagged VCAM; grandchildren are not searched, and
        // GetVCam returns null if no child matches.
        foreach (Transform child in transform)
        {
            // Check if the child has the specified tag
            if (child.tag == "VCAM")
            {
                // Get the GameObject of the child
                VCam = child.gameObject;
            }
        }

        base.Init();
    }

    private float mHorMovement;
    private float mVerMovement;
    private bool mIsSprinting;
    public void SetHorizontalAxis(float Value)
    {
        mHorMovement = Value;
    }

    public void SetVerticalAxis(float Value)
    {
        mVerMovement = Value;
    }

    public void SetSprintState(bool Value)
    {
        mIsSprinting = Value;
    }


    // Update is called once per frame
    void Update()
    {
        bool sprinting = mIsSprinting;
        Vector2 direction = new Vector2();

        if (!disable_input)
        { 
            direction += new Vector2(mHorMovement, 0.0f);
            direction += new Vector2(0.0f, mVerMovement);

            // Zeroing means the axes must be set again every frame, or the character brakes.
            mVerMovement = 0;
            mHorMovement = 0;
        }
       
        Move(sprinting, direction);
        Animate(sprinting, direction);
    }

    public GameObject GetVCam()
    {
        return VCam;
    }
}
