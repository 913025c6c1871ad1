/*
 * Collects pickups tagged "Dildo Collectible": each one is destroyed, its chosen sprite is copied
 * onto the icon template, a copy of that template is added under the HUD transform and queued, the
 * icons are rearranged and a DILDO projectile is queued. Both queues are created in Start and grow
 * in step, one entry each per pickup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StorageBag : MonoBehaviour
{
    [HideInInspector]
    public Queue<Projectile> projectilesStack;

    public GameObject DildoProjectilePrefab;
    public CharacterMovement characterMovement;
    public Transform iconHUDTransform;
    public ArrangeAmmoIcons arrangeAmmoIcons;
    public GameObject dildoIcon;
    public Queue<GameObject> ammoIcons;


    // Start is called before the first frame update
    void Start()
    {
        projectilesStack = new Queue<Projectile>();
        ammoIcons = new Queue<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
              
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.gameObject.tag == "Dildo Collectible")
        {
            dildoIcon.gameObject.GetComponent<Image>().sprite = collider.gameObject.GetComponent<InputSpriteManager>().chosenSprite;

            Destroy(collider.gameObject);
            ammoIcons.Enqueue(Instantiate(dildoIcon, iconHUDTransform));
            arrangeAmmoIcons.RearrangeAmmoIconsOnHUD();

            projectilesStack.Enqueue(new Projectile(Projectile.ProjectileType.DILDO));
        }
    }
}
