/*
 * Draws each listed brake zone in the Scene view as a translucent red box sized to its BoxCollider
 * and placed by its own transform.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

    public List<Transform> brakeZones = new List<Transform>();

    void OnDrawGizmos()
    {

        for (int i = 0; i < brakeZones.Count; i++)
        {
            Gizmos.matrix = brakeZones[i].transform.localToWorldMatrix;
            Gizmos.color = new Color(1f, 0f, 0f, .25f);
            // Every listed zone needs a BoxCollider, or this call throws.
            Vector3 size = brakeZones[i].GetComponent<BoxCollider>().size;
            Gizmos.DrawCube(Vector3.zero, size);
        }

    }

}
