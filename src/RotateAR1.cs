/*
 * Orbits AircraftCamera around this object for an aircraft preview. With AutoRotate set, it only
 * spins the object about its own Y axis at 15 degrees per second. Otherwise it reads touches or
 * the mouse, chosen by Master.InputKeyboard. A drag updates a temporary delta (TargetPanDelta or
 * TargetZoomDelta), and releasing adds it into the committed target (TargetPan or TargetZoom),
 * clamped to -1..1. A tap with no drag resets both targets to zero. Each frame the sum of target
 * and delta is smoothed into angles and a zoom value. The camera is then placed at world z -20 and
 * rotated around the object. Reset returns all gesture state to idle.
 */
using System;
using UnityEngine;

public class RotateAR1 : MonoBehaviour
{
    public Transform AircraftCamera;
    public bool AutoRotate = true ;
    /// <summary>
    /// Input area in pixels. It leaves out the bottom tenth of the screen, because touch and mouse
    /// y count up from the bottom edge. It is set once in Start, so later resolution changes are
    /// not picked up.
    /// </summary>
    protected Rect rectBoundingBox;
    protected int mousedown = -1; //0 = left, 1 = right
    protected bool dragging = false;
    /// <summary>
    /// -1 means no finger is tracked. fingerId1 pans and fingerId2 pinches.
    /// </summary>
    protected int fingerId1 = -1;
    protected int fingerId2 = -1;
    /// <summary>
    /// Positions are stored as fractions of the screen size, so on-screen points fall in 0..1.
    /// </summary>
    protected Vector2 firstTouchPosition = Vector2.zero;
    protected Vector2 secondTouchPosition = Vector2.zero;
    /// <summary>
    /// TargetPan is the committed orbit target, and TargetPanDelta is the offset from the drag in
    /// progress. Their sum, clamped to -1..1, is what the camera aims for.
    /// </summary>
    protected Vector2 TargetPan = Vector2.zero;
    protected Vector2 TargetPanDelta = Vector2.zero;
    protected float initialDistance = 0; //initial distance between first and second touch
    protected float TargetZoom = 0; //target Zoom factor when dragging stops
    protected float TargetZoomDelta = 0; //zoom factor during drag
    /// <summary>
    /// Smoothed angles in degrees and a smoothed zoom in -1..1, eased toward the targets each
    /// frame.
    /// </summary>
    private float currentX;
    private float currentY;
    private float currentZoom;

    private void Start()
    {
        rectBoundingBox = new Rect(0, 0.1f * Screen.height, Screen.width, 0.9f*Screen.height);
    }

    public void Reset()
    {
        currentX = 0;
        currentY = 0;
        currentZoom = 0;
        TargetZoom = 0;
        TargetZoomDelta = 0;
        // After Reset, the camera eases from straight on toward -0.4 * 180 = -72 degrees around
        // and 0.3 * 40 = 12 degrees up.
        TargetPan = new Vector2(-0.4f, 0.3f);
        TargetPanDelta = Vector2.zero;
        dragging = false;
        mousedown = -1;
        initialDistance = 0;
        fingerId1 = -1;
        fingerId2 = -1;
    }

    protected virtual void Update()
    {
        if (AutoRotate)
        {
            try
            {
                transform.Rotate(0, 15 * Time.deltaTime, 0, Space.Self);
            }
            catch
            {
            }
        }
        else
        {
            if (Master.InputKeyboard == false)
            {
                foreach (Touch touch in Input.touches)
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            // Only touches that start inside the input area are tracked. The first
                            // becomes fingerId1, and any later one takes the fingerId2 slot.
                            if (rectBoundingBox.Contains(touch.position))
                            {
                                if (fingerId1 == -1)
                                {
                                    firstTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / Screen.width, -1, 1), Mathf.Clamp(touch.position.y / Screen.height, -1, 1));
                                    fingerId1 = touch.fingerId;
                                }
                                else
                                {
                                    secondTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / Screen.width, -1, 1), Mathf.Clamp(touch.position.y / Screen.height, -1, 1));
                                    fingerId2 = touch.fingerId;
                                }
                            }
                            break;

                        case TouchPhase.Moved:
                            if (fingerId2 == -1)
                            {
                                if (touch.fingerId == fingerId1)
                                {
                                    Vector2 difference = firstTouchPosition - new Vector2(Mathf.Clamp(touch.position.x / Screen.width, -1, 1), Mathf.Clamp(touch.position.y / Screen.height, -1, 1));
                                    // A move counts as a drag only once it passes 5% of the
                                    // screen, so small jitter on a tap doesn't pan.
                                    if (dragging == false && difference.magnitude > 0.05f)
                                    {
                                        dragging = true;
                                    }
                                    if (dragging == true)
                                    {
                                        // Delta = (start - current) * 5, so a 0.2 screen-width
                                        // swipe left gives 1.0, which clamps to a full 180
                                        // degrees.
                                        TargetPanDelta = difference * 5;
                                    }
                                }
                            }
                            else
                            {
                                // With two fingers down, this only tracks both positions; the
                                // pinch is computed after the loop.
                                dragging = true;
                                if (touch.fingerId == fingerId1)
                                {
                                    firstTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / Screen.width, -1, 1), Mathf.Clamp(touch.position.y / Screen.height, -1, 1));
                                }
                                else if (touch.fingerId == fingerId2)
                                {
                                    secondTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / Screen.width, -1, 1), Mathf.Clamp(touch.position.y / Screen.height, -1, 1));
                                }
                            }
                            break;

                        case TouchPhase.Ended:
                        case TouchPhase.Canceled:
                            if (touch.fingerId == fingerId1)
                            {
                                // Lifting without a drag counts as a tap and recentres pan and
                                // zoom.
                                if (dragging == false)
                                {
                                    TargetPan = Vector2.zero;
                                    TargetZoom = 0;
                                }
                                else
                                {
                                    // Adds the drag delta into the committed pan; the delta is
                                    // cleared next.
                                    TargetPan = new Vector2(Mathf.Clamp(TargetPan.x + TargetPanDelta.x, -1, 1), Mathf.Clamp(TargetPan.y + TargetPanDelta.y, -1, 1));
                                }
                                TargetPanDelta = Vector2.zero;
                                dragging = false;
                                fingerId1 = -1;
                            }
                            if (touch.fingerId == fingerId2)
                            {
                                // Adds the pinch into the committed zoom. initialDistance goes
                                // back to 0 so the next pinch measures a fresh baseline.
                                TargetZoom = Mathf.Clamp(TargetZoom + TargetZoomDelta, -1, 1);
                                initialDistance = 0;
                                TargetZoomDelta = 0;
                                secondTouchPosition = Vector2.zero;
                                fingerId2 = -1;
                            }
                            break;
                    }
                }
                if (fingerId2 > -1)
                {
                    // The first frame with two fingers records the baseline spread.
                    if (initialDistance == 0)
                    {
                        initialDistance = Vector2.Distance(firstTouchPosition, secondTouchPosition);
                    }
                    // A shrinking spread gives a positive delta: pinching in by 0.1 adds 0.5,
                    // widening the view by 15 degrees.
                    TargetZoomDelta = (initialDistance - Vector2.Distance(firstTouchPosition, secondTouchPosition)) * 5;
                }
            }
            else
            {
                if (mousedown == -1) //NON IMPOSTO LA VELOCITA'
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        // A press outside the input area returns at once, which also skips the
                        // camera update for this frame.
                        if (rectBoundingBox.Contains(Input.mousePosition) == false)
                            return;
                        // The left button (0) pans and the right button (1) zooms.
                        mousedown = 0;
                        firstTouchPosition = new Vector2(Mathf.Clamp(Input.mousePosition.x / Screen.width, -1, 1),
                            Mathf.Clamp(Input.mousePosition.y / Screen.height, -1, 1));
                    }
                    if (Input.GetMouseButtonDown(1))
                    {
                        if (rectBoundingBox.Contains(Input.mousePosition) == false)
                            return;
                        mousedown = 1;
                        firstTouchPosition = new Vector2(Mathf.Clamp(Input.mousePosition.x / Screen.width, -1, 1),
                            Mathf.Clamp(Input.mousePosition.y / Screen.height, -1, 1));
                    }
                }
                else //CALCOLO LA VELOCITA'
                {
                    // Release commits or resets as with touch, then returns, so the camera is not
                    // updated this frame.
                    if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
                    {
                        if (dragging == false)
                        {
                            //la velocita' comulativa scende sotto una certa soglia, torno a zero
                            TargetPan = Vector2.zero;
                            TargetZoom = 0;
                        }
                        else
                        {
                            TargetPan = new Vector2(Mathf.Clamp(TargetPan.x + TargetPanDelta.x, -1, 1), Mathf.Clamp(TargetPan.y + TargetPanDelta.y, -1, 1));
                            TargetZoom = Mathf.Clamp(TargetZoom + TargetZoomDelta, -1, 1);
                        }
                        TargetPanDelta = Vector2.zero;
                        TargetZoomDelta = 0;
                        mousedown = -1;
                        dragging = false;
                        return;
                    }
                    Vector2 difference = firstTouchPosition - new Vector2(Mathf.Clamp(Input.mousePosition.x / Screen.width, -1, 1),
                            Mathf.Clamp(Input.mousePosition.y / Screen.height, -1, 1));
                    if (dragging == false && difference.magnitude > 0.05f)
                    {
                        dragging = true;
                    }
                    if (dragging == true)
                    {
                        if (mousedown == 0)
                        {
                            //ruoto
                            TargetPanDelta = difference * 5;
                        }
                        if (mousedown == 1)
                        {
                            //zoom
                            TargetZoomDelta = difference.x * 5;
                        }
                    }
                }
            }

            //agisco sulla camera
            currentX = Mathf.Lerp(currentX, Mathf.Clamp(TargetPan.x + TargetPanDelta.x, -1, 1) * 180, Time.deltaTime * 3);
            // The lerp factor deltaTime * 3 closes part of the remaining gap each frame. Pan maps
            // -1..1 to ±180 degrees around and ±40 degrees vertically.
            currentY = Mathf.Lerp(currentY, Mathf.Clamp(TargetPan.y + TargetPanDelta.y, -1, 1) * 40, Time.deltaTime * 3);
            currentZoom = Mathf.Lerp(currentZoom, Mathf.Clamp(TargetZoom + TargetZoomDelta, -1, 1), Time.deltaTime * 5);
            // The camera starts at the object's x and y but at world z -20, so the orbit radius
            // depends on the object's z.
            this.AircraftCamera.position = new Vector3(transform.position.x, transform.position.y, -20);
            this.AircraftCamera.rotation = Quaternion.identity;
            // Transform.RotateAround uses world axes: pitch comes first about world right, then
            // yaw about world up.
            this.AircraftCamera.RotateAround(transform.position, Vector3.right, currentY);
            this.AircraftCamera.RotateAround(transform.position, Vector3.up, -currentX);
            // Zoom -1..1 maps to a field of view of 30..90 degrees around a base of 60.
            this.AircraftCamera.GetComponent<Camera>().fieldOfView = 60 + 30 * currentZoom;
        }
    }
}
