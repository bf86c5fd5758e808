using System;
using UnityEngine;
[Serializable]
public class WheelSound : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    public GameObject SlipPrefab;
    private float RotationValue = 0.0f;
    public virtual void Start()
    {
        // The clip loops from the start. Only the volume decides how loud it is.
        audio.loop = true;
        audio.Play();
    }

    /// <summary>
    /// The wheel is positioned and spun the same way as in WheelAlignment_Script. Slip additionally
    /// drives the volume.
    /// </summary>
    public virtual void Update()
    {
        // This code finds the correct position given the wheel transform and its
        // corresponding wheel collider.
        RaycastHit hit = new RaycastHit();
        // the world position of the wheel's axis...
        Vector3 wheelCenterLocalPos = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
        // cast a ray downward from the wheel's axis...
        if (Physics.Raycast(wheelCenterLocalPos, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
        // if the raycast hits something...
        {
            transform.position = hit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
        }
        else
        // if the raycast hits nothin...
        {
            transform.position = wheelCenterLocalPos - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
        }

        transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
        RotationValue = RotationValue + (CorrespondingCollider.rpm * 6) * Time.deltaTime;
        WheelHit WheelHit = new WheelHit();
        CorrespondingCollider.GetGroundHit(out WheelHit);
        if (!(Mathf.Abs(WheelHit.sidewaysSlip) <= 2.0f))
        {
            if (SlipPrefab)
            {
                Instantiate(SlipPrefab, WheelHit.point, Quaternion.identity);
            }

            // The volume fades in by 0.05 per frame until it reaches 0.8, so from 0 it takes 16
            // frames. The rate depends on frame rate.
            if (!(audio.volume >= 0.8f))
            {
                audio.volume = audio.volume + 0.05f;
            }
        }
        else
        {
            // The volume fades out at 0.1 per frame, twice as fast as it fades in, so from 0.8 it
            // takes 8 frames.
            if (!(audio.volume <= 0))
            {
                audio.volume = audio.volume - 0.1f;
            }
        }
    }

    public virtual void Main()
    {
    }
}
