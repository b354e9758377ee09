/*
 * Awake picks the gun from the saved GunSelected index and activates only that one. Update holds
 * the camera's field of view at the current zoom entry while zooming, and Zoom restores the field
 * of view recorded in Start. Shoot casts a ray from the screen centre moved by the wind offset.
 * The nearest AS_BulletHiter gets the bullet posed along the ray; with none, the miss goes to
 * MissionManager and any active tutorial.
 */
using UnityEngine;

/// <summary>
/// Aims and fires the gun picked in the shop; on the player's camera object.
/// </summary>
public class GunHanddle : MonoBehaviour
{
    public Gun[] Guns;

    [HideInInspector]
    public Gun CurrentGun;

    private Vector2 offset;
    private float normalFOV;

    // Awake, so ScrollbarZooming and WindManager find CurrentGun in their Start.
    void Awake()
    {
        // An unsaved GunSelected reads as 0, which selects Guns[0]. The index must be below
        // Guns.Length.
        CurrentGun = Guns[PlayerPrefs.GetInt(SharedPreferences.GunSelected)];
        foreach (Gun gun in Guns)
        {
            gun.gameObject.SetActive(gun == CurrentGun);
        }
    }

    void Start()
    {
        normalFOV = Camera.main.fieldOfView;
    }

    void Update()
    {
        if (CurrentGun.Zooming)
            Camera.main.fieldOfView = CurrentGun.ZoomFOVLists[CurrentGun.IndexZoom];
    }

    // The wind offset, in screen pixels.
    public void OffsetAdjust(Vector2 offset)
    {
        this.offset = offset;
    }

    // The aim button.
    public void Zoom()
    {
        CurrentGun.Zooming = !CurrentGun.Zooming;
        if (!CurrentGun.Zooming)
            Camera.main.fieldOfView = normalFOV;
    }

    // The fire button.
    public void Shoot()
    {
        // For example, an 800 × 600 screen with an offset of (10, -5) aims through pixel (410,
        // 295).
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f + offset.x, Screen.height / 2f + offset.y, 0));
        RaycastHit[] hits = Physics.RaycastAll(ray);
        // RaycastAll returns hits in no set order, so sorting by distance makes the nearest
        // hittable collider win. Colliders without AS_BulletHiter are passed over.
        System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));

        foreach (RaycastHit hit in hits)
        {
            AS_BulletHiter hiter = hit.collider.gameObject.GetComponent<AS_BulletHiter>();
            if (hiter != null)
            {
                AS_Bullet bullet = CurrentGun.Bullet;
                bullet.pointShoot = ray.origin;
                bullet.transform.position = ray.origin;
                bullet.transform.rotation = Quaternion.LookRotation(ray.direction);
                hiter.OnHit(hit, bullet);
                // Only one object takes each shot.
                return;
            }
        }

        MissionManager.Instance.ShotMissed();
        MissionManager.Instance.Consective_ShotMissed();

        TutorialController tutorial = FindObjectOfType<TutorialController>();
        if (tutorial != null && tutorial.isTutorialActive)
            tutorial.ShotMissed();
    }
}
