// Stands in for the ad component that a dialog adds and resume removes: there is no ad service here, so it
// is an empty component.
using UnityEngine;

public class FinalSceneAds : MonoBehaviour
{
}
