/*
 * Moves toward target plus offset at a constant speed in LateUpdate, after the Update calls of the
 * frame, so it follows where the target ended up; the setters change the target or a single offset
 * axis at runtime.
 */
using UnityEngine;

public class SimpleFollower : MonoBehaviour {
   public Transform target;
   public Vector3 offset;
   public float speed;

   public void SetTarget(Transform target) {
      this.target = target;
   }
   public void SetOffsetX(float offsetX) {
      this.offset.x = offsetX;

   }
   public void SetOffsetY(float offsetY) {
      this.offset.y = offsetY;
   }
   public void SetOffsetZ(float offsetZ) {
      this.offset.z = offsetZ;
   }
   // Update is called once per frame
   void LateUpdate() {
      transform.position = Vector3.MoveTowards(this.transform.position, target.position + offset, Time.smoothDeltaTime * speed);
   }
}
