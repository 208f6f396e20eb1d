/*
 * Spins the object around its z axis at _rotateSpeed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class RotateOnStart : MonoBehaviour
{
   [SerializeField]
   private float _rotateSpeed;

   void Update () 
   {
        this.transform.Rotate(0,0, _rotateSpeed * Time.deltaTime);
   }
}
