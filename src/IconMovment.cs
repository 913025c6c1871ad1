/*
 * Spins the object around its z axis by rotationSpeed degrees every frame while isRotating is set;
 * the speed is not scaled by frame time.
 */
using UnityEngine;

public class IconMovment : MonoBehaviour
{
    [SerializeField] private bool isRotating = true;
    [SerializeField] private float rotationSpeed = 1f;
    void Start()
    {
        
    }


    void Update()
    {
        if (isRotating)
        {
            transform.Rotate(Vector3.forward, rotationSpeed);
        }
    }
}
