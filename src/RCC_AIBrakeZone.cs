using UnityEngine;

/// <summary>
/// This holds only a target speed for AI cars, which defaults to 50.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zone")]
public class RCC_AIBrakeZone : MonoBehaviour {

    /// <summary>
    /// Brake zone target speed.
    /// </summary>
    public float targetSpeed = 50f;

}
