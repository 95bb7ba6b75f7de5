/*
 * Lets the player drag to spin the model selected in a CircularScroll around its local Y axis.
 * Enable pauses the scroll and its auto-rotation and records the model's starting yaw. Drag
 * callbacks then turn the model, and when a drag ends a coroutine keeps it turning with a fading
 * speed. Disable hands control back to the scroll and, if a model is attached, eases it back to
 * the recorded yaw before auto-rotation resumes. Enable, Disable and drag start each stop running
 * coroutines, so a new drag or mode change cancels any easing in progress.
 */
using UnityEngine;
using System.Collections;

public class RotateModelWithDrag : MonoBehaviour
{
    [SerializeField]
    float timeUntillRecenter;
    [SerializeField]
    float rotationAmountOnDrag;
    [SerializeField]
    CircularScroll circularScroll;

    [SerializeField]
    float secondsOfInertMovement;

    GameObject model;

    float originalRotation;
    BoxCollider dragDetector;
    float lastDeltaDrag;

    void Awake()
    {
        // Enable and Disable switch drag input on and off by toggling this collider's enabled
        // flag.
        dragDetector = GetComponent<BoxCollider>();
    }
    public void Enable()
    {
        StopAllCoroutines();
        dragDetector.enabled = true;
        circularScroll.Disable();
        circularScroll.SetAutoRotationTo(false);
        // The yaw recorded here is the target that recenterModel later returns to.
        AttachModel(circularScroll.SelectedObject);
    }
    public void Disable()
    {
        StopAllCoroutines();
        dragDetector.enabled = false;

        // With no model there is nothing to ease back, so auto-rotation resumes at once; otherwise
        // recenterModel turns it back on when it finishes.
        if(model != null)
        {
            StartCoroutine(recenterModel());
        }else
        {
            circularScroll.SetAutoRotationTo(true);
        }
        circularScroll.Enable();
    }
    void AttachModel(GameObject model)
    {
        this.model = model;
        originalRotation = normalizedAngle(model.transform.localEulerAngles.y);
    }
    IEnumerator recenterModel()
    {
        float time = 0;
        float normalizedEulerAngle = normalizedAngle(model.transform.localRotation.eulerAngles.y);
        // Example: original 10 and current 350 give -340, so positiveRotation is false and the
        // lerp aims at 370 instead of 10.
        float angleDistance = originalRotation - normalizedEulerAngle;
        bool positiveRotation = angleDistance < 180f && angleDistance > -180;

        while (Mathf.Abs(originalRotation - model.transform.localRotation.eulerAngles.y) > .01)
        {
            time += Time.deltaTime;
            // Each frame lerps from the current yaw rather than the start, with t = elapsed /
            // timeUntillRecenter, so the motion eases out and lands on the target once t reaches
            // 1.
            float newRotation = Mathf.LerpAngle(model.transform.localRotation.eulerAngles.y, positiveRotation ? originalRotation : originalRotation + 360 , time / timeUntillRecenter);
            // Normalizing folds a target such as 370 back to 10, so the loop's comparison with
            // originalRotation can succeed.
            newRotation = normalizedAngle(newRotation);
            Vector3 newVectorRotation = model.transform.localEulerAngles;
            newVectorRotation.y = newRotation;
            model.transform.localEulerAngles = newVectorRotation;
            yield return 0;
        }

        circularScroll.SetAutoRotationTo(true);
    }
    void OnDrag(Vector2 delta)
    {
        rotateModel(delta.x);
        // The last frame's delta becomes the starting speed for inertMovement.
        lastDeltaDrag = delta.x;
    }
    void OnDragStart()
    {
        StopAllCoroutines();
    }
    void OnDragEnd()
    {
        StartCoroutine(inertMovement());
    }
    IEnumerator inertMovement()
    {
        float currentInertMovementTime = 0;
        while(currentInertMovementTime < secondsOfInertMovement)
        {
            currentInertMovementTime += Time.deltaTime;
            // The lerp is applied to the already reduced value with a growing t, so the speed
            // falls faster than linearly and is 0 once elapsed time reaches
            // secondsOfInertMovement.
            lastDeltaDrag = Mathf.Lerp(lastDeltaDrag, 0f, currentInertMovementTime/secondsOfInertMovement);
            rotateModel(lastDeltaDrag);
            yield return 0;
        }
    }
    float normalizedAngle(float angle)
    {
        // C# % keeps the dividend's sign, so -30 becomes 330 and 725 becomes 5.
        angle = angle % 360;
        if(angle < 0)
        {
            angle = 360 + angle;
        }
        return angle;
    }
    void rotateModel(float deltaDrag)
    {
        Vector3 newVectorRotation = model.transform.localEulerAngles;
        // A positive horizontal drag lowers the yaw, and rotationAmountOnDrag scales drag units to
        // degrees.
        newVectorRotation.y -= deltaDrag * rotationAmountOnDrag;
        newVectorRotation.y = normalizedAngle(newVectorRotation.y);
        model.transform.localEulerAngles = newVectorRotation;
    }
}
