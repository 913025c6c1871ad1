/*
 * Lays the storage bag's queued ammo icons out in a row from this object's position, oldest icon
 * first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrangeAmmoIcons : MonoBehaviour
{
    List<Transform> transforms;

    public StorageBag storageBag;


    GameObject[] iconArray;
    public Vector3 spacing = Vector3.right;


    public void RearrangeAmmoIconsOnHUD()
    {

        iconArray = storageBag.ammoIcons.ToArray();


        for (int i = 0; i < storageBag.ammoIcons.Count; i++)
        {

            // Icon i sits i spacing steps away, so with the default right vector the third icon
            // lands two units right.
            iconArray[i].transform.position = this.transform.position + spacing * i;

            // Moving each icon to last sibling in loop order leaves the UI draw order matching the
            // queue order.
            iconArray[i].transform.SetAsLastSibling();



        }


    }



}
