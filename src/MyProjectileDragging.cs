/*
 * Lets a pressed 2D body be dragged around a pivot, up to maxStretch away from it; the body is
 * kinematic while held and returns to physics on release.
 */
using UnityEngine;

public class MyProjectileDragging : MonoBehaviour
{
    public Camera gameCam;
    public Transform pivot;
    public float maxStretch = 3.0F;

    Ray rayToMouse;
    float maxStretchSqr;
    bool clickedOn;
    Vector2 prevVelocity;

    Transform ownTrans;
    Rigidbody2D ownRig;

    void Awake()
    {
        ownRig = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        rayToMouse = new Ray(pivot.position, Vector3.zero);
        // Squared once so Dragging can compare against sqrMagnitude without taking a square root.
        maxStretchSqr = maxStretch * maxStretch;

        ownTrans = transform;
    }

    void Update()
    {
        if (clickedOn)
        {
            Dragging();
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            clickedOn = true;
        }
        else
        {
            clickedOn = false;
        }
        ownRig.isKinematic = pressed;
    }

    void Dragging()
    {
        Vector3 mouseWorldPoint = gameCam.ScreenToWorldPoint(Input.mousePosition);

        Vector2 pivotToMouse = mouseWorldPoint - pivot.position;

        // Past the limit, the point is clamped along the pivot-to-pointer direction; for example,
        // with maxStretch 3 and the pointer 5 units away, the body is placed 3 units out.
        if (pivotToMouse.sqrMagnitude > maxStretchSqr)
        {         
            rayToMouse.direction = pivotToMouse;
            mouseWorldPoint = rayToMouse.GetPoint(maxStretch);
        }
        mouseWorldPoint.z = 0f;
        ownTrans.position = mouseWorldPoint;
    }
}
