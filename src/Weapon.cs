/*
 * Builds a weapon from base, handle and barrel prefabs, then each frame pins it to the player,
 * turns it toward the mouse and fires projectile bursts on click. CreateWeapon must run before
 * Update, which reads the part components it stores. A click fires only if the timer, reset per
 * shot and advanced every frame, exceeds the base's cooldown and no reroll is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weapon : MonoBehaviour
{
    Parts.Base baseInfo;
    Parts.Barrel barrelInfo;
    Parts.Handle handleInfo;

    GameObject shootPoint;
    GameObject player;

    RerollManager rerollManager;

    float timer;

    public bool firstWeaponBuild;

    public AK.Wwise.Event playerShoot;
    public AK.Wwise.Event playerCannotShootEvent;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        rerollManager = FindObjectOfType<RerollManager>();
    }

    public void CreateWeapon(GameObject basePrefab, GameObject handlePrefab, GameObject barrelPrefab)
    {
        // Anchors are read from the prefab before instantiating and become the handle and barrel
        // local positions.
        var baseHandleAnchor = basePrefab.GetComponent<Parts.Base>().handleAnchor;
        var baseBarrelAnchor = basePrefab.GetComponent<Parts.Base>().barrelAnchor;
        // The assembly shifts along local x by the base's x scale; a scale of 2 puts the parts at
        // (2,0) and the shoot point at (2.6,0).
        Vector2 offset = new Vector2(basePrefab.transform.localScale.x,0);

        var basePart = Instantiate(basePrefab, transform);
        var handlePart = Instantiate(handlePrefab, transform);
        handlePart.transform.localPosition = baseHandleAnchor;
        var barrelPart = Instantiate(barrelPrefab, transform);
        barrelPart.transform.localPosition = baseBarrelAnchor;

        var offsetPart = Instantiate(new GameObject("Offset"), transform);
        basePart.transform.parent = offsetPart.transform;
        handlePart.transform.parent = offsetPart.transform;
        barrelPart.transform.parent = offsetPart.transform;
        offsetPart.transform.localPosition = offset;
        
        shootPoint = Instantiate(new GameObject("Shoot Point"), transform);
        shootPoint.transform.localPosition = offset*1.3f;

        baseInfo = basePart.GetComponent<Parts.Base>();
        barrelInfo = barrelPart.GetComponent<Parts.Barrel>();
        handleInfo = handlePart.GetComponent<Parts.Handle>();

        firstWeaponBuild = true;
    }

    void Update()
    {
        transform.position = player.transform.position;

        float followSpeed = handleInfo.followSpeed;

        // Turns followSpeed in degrees per second into this frame's radians for RotateTowards.
        float step = followSpeed * Mathf.Deg2Rad * Time.deltaTime;

        Vector2 direction = GetMousePosition() - transform.position;

        Vector2 facing = Vector3.RotateTowards(transform.right, direction, step, 999);

        transform.right = facing;

        // Flipping y when aiming left keeps the parts upright.
        transform.localScale = facing.x > 0 ? new Vector2(1f, 1f) : new Vector2(1f, -1f);

        if (Input.GetMouseButtonDown(0) && !rerollManager.isRolling)
        {
            var cooldown = baseInfo.ShootType.cooldown;

            if (timer > cooldown)
            {
                var spread = baseInfo.ShootType.spread;
                var amount = baseInfo.ShootType.amount;
                var prefab = barrelInfo.projectilePrefab;

                StartCoroutine(Shoot(prefab, shootPoint.transform.position, transform.rotation, spread, amount));
                playerShoot.Post(gameObject);

                timer = 0;
            }
            else
            {
                playerCannotShootEvent.Post(gameObject);
            }
        }
        timer += Time.deltaTime;
    }

    IEnumerator Shoot(GameObject prefab, Vector3 shootPosition, Quaternion rotation, float spread, float amount)
    {
        // A fractional amount rounds up: 2.5 fires three projectiles.
        for (int i = 0; i < amount; i++)
        {
            // Each projectile tilts randomly about z within plus or minus spread degrees; the
            // spawn position was captured at the click, so later shots don't follow the weapon.
            var randomSpread = Quaternion.AngleAxis(Random.Range(-spread, spread), Vector3.forward);
            var spreadRotation = rotation * randomSpread;
            Instantiate(prefab, shootPosition, spreadRotation);
            yield return new WaitForSeconds(0.05f);
        }
        yield return null;
    }


    Vector3 GetMousePosition()
    {
        Vector2 mouseScreenPosition = Input.mousePosition;
        // Casting to Vector2 drops z, so the returned point has z 0.
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(mouseScreenPosition);
        return mousePosition;
    }
}
