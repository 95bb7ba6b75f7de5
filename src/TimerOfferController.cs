using System;
using UnityEngine;

/// <summary>
/// Runs the limited starter pack offer for a set time from Awake.
/// </summary>
public class TimerOfferController : MonoBehaviour
{
    [SerializeField]
    float offerSeconds;

    DateTime offerEnd;

    void Awake()
    {
        offerEnd = DateTime.UtcNow.AddSeconds(offerSeconds);
    }
    public bool OfferHasExpired()
    {
        return DateTime.UtcNow >= offerEnd;
    }
}
