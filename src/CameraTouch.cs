/*
 * Rotates the AutoCam's transform by touch drag while a pointer is held, and hands control back to
 * AutoCam one second after release. OnDrag stores the latest scaled pointer movement. FixedUpdate
 * applies it as yaw plus limited pitch and then clears it. The pointer-down and pointer-up
 * handlers switch AutoCam off and on around the drag, and a new press cancels any pending
 * re-enable, so a quick second touch keeps AutoCam off.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Cameras;

public class CameraTouch : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private const float _maxDisplacementFactor = .5f;
    public const float _maxAngle = 179f;
    private const float _turnSpeed = 360f;

    private Quaternion _initialRot = Quaternion.identity;

    public float drag = 50f;
    public float multiplier = 10f;
    private Vector2 origin;
    private bool isDragging = false;
    public AutoCam CamTarget;
    private Vector2 force = new Vector2();
    private Vector2 delta;
    public float _maxDisplacement;
    private float AngleXdrag = 0f;
    private Quaternion rotation = Quaternion.identity;
    private Tween tween;
    public float XdragMultiplier = 0.3f;




    private void Awake()
    {
    }

    private void FixedUpdate()
    {
        if (!isDragging)
        {
            return;
        }

        //Calcular vertical
        float _rotationX = -delta.y;

        Quaternion _rot = Quaternion.Euler(_rotationX, 0f, 0f);

        // Pitch is kept only while this dot is above 0.5, meaning the camera's up axis is within
        // about 60 degrees of the stepped up vector; otherwise that step's pitch is dropped and
        // only the yaw applies.
        float _dotUpThreshold = Vector3.Dot(CamTarget.transform.rotation * Vector3.up, _rot * Vector3.up);

        _rotationX = _dotUpThreshold > _maxDisplacementFactor ? _rotationX : 0f;

        //Hacer el rotado
        CamTarget.transform.rotation *= Quaternion.Inverse(Quaternion.Euler(_rotationX, -delta.x, 0));
        // Each drag step turns the camera once; a finger held still turns it no further.
        delta = Vector2.zero;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Example: a 20 pixel drag at 0.016 s per frame with multiplier 10 gives 3.2 degrees for
        // the next physics step.
        delta = eventData.delta * Time.deltaTime * multiplier;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDragging = true;
        CamTarget.enabled = false;
        tween.Kill();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDragging = false;
        AngleXdrag = 0f;

        tween = DOVirtual.DelayedCall(1f, () =>
        {
            CamTarget.enabled = true;
        });
    }

    public Quaternion GetRotation()
    {
        // Force shrinks by drag times the frame time on each call: with drag 50, a 0.01 s frame
        // halves it and a 0.02 s frame zeroes it.
        force -= force * (drag * Time.deltaTime);
        rotation = Quaternion.Euler(0, (-force.x) + rotation.eulerAngles.y, 0);
        return rotation;
    }
}
