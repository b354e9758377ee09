using UnityEngine;

/// <summary>
/// One gun: its zoom state, a field of view per zoom index and its bullet.
/// </summary>
public class Gun : MonoBehaviour
{
    public bool Zooming;
    public int IndexZoom;
    public float[] ZoomFOVLists;
    public AS_Bullet Bullet;
}
