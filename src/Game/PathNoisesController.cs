using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A spawn gate: enemies appear where it stands, facing its way, and walk to the player through a few waypoints
/// spread evenly along the way, each pushed aside by a random offset up to the gate's noise.
/// </summary>
public class PathNoisesController : MonoBehaviour
{
    [SerializeField] private int numberOfPoints = 3;
    [SerializeField] private float noise = 2f;

    public Transform GetFirstPoint()
    {
        return transform;
    }

    public Queue<Vector3> GetNoisePointQueue()
    {
        Vector3 start = transform.position;
        Vector3 end = MapManager.Instance.AttackTarget.transform.position;
        end.y = start.y;
        Queue<Vector3> points = new Queue<Vector3>();
        for (int i = 1; i <= numberOfPoints; i++)
        {
            Vector3 point = Vector3.Lerp(start, end, i / (numberOfPoints + 1f));
            point.x += Random.Range(-noise, noise);
            point.z += Random.Range(-noise, noise);
            points.Enqueue(point);
        }
        return points;
    }
}
