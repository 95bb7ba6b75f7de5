using UnityEngine;

/// <summary>
/// Loads the game's patterns; the shop waits for it.
/// </summary>
public class PatternSystem : MonoBehaviour
{
    public static PatternSystem instance;

    bool loadingComplete;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        loadingComplete = true;
    }
    public bool GetLoadingComplete()
    {
        return loadingComplete;
    }
}
