using UnityEngine;

/// <summary>
/// The shop's models on a circle; a swipe selects one, which can turn on its own.
/// </summary>
public class CircularScroll : MonoBehaviour
{
    [SerializeField]
    GameObject[] objects;
    [SerializeField]
    float autoRotationSpeed;

    int selectedIndex;
    bool autoRotation = true;
    BoxCollider dragDetector;
    float swipe;

    public GameObject SelectedObject => objects[selectedIndex];

    void Awake()
    {
        dragDetector = GetComponent<BoxCollider>();
    }
    public void Enable()
    {
        dragDetector.enabled = true;
    }
    public void Disable()
    {
        dragDetector.enabled = false;
    }
    public void SetAutoRotationTo(bool value)
    {
        autoRotation = value;
    }
    void Update()
    {
        if (autoRotation)
        {
            Vector3 newVectorRotation = SelectedObject.transform.localEulerAngles;
            newVectorRotation.y = (newVectorRotation.y + autoRotationSpeed * Time.deltaTime) % 360;
            SelectedObject.transform.localEulerAngles = newVectorRotation;
        }
    }
    void OnDrag(Vector2 delta)
    {
        swipe += delta.x;
    }
    void OnDragEnd()
    {
        // A swipe to the left brings the next model forward.
        if (swipe != 0)
        {
            selectedIndex = (selectedIndex + (swipe < 0 ? 1 : objects.Length - 1)) % objects.Length;
        }
        swipe = 0;
    }
}
