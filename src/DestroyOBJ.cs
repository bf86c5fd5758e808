/*
 * Each frame the object shifts along its negative local x axis; AutoDesT schedules its destruction
 * ten seconds later.
 */
using System;
[System.Serializable]
public class DestroyOBJ : UnityEngine.MonoBehaviour
{
    public DestroyOBJ() {}
    public virtual void AutoDesT()
    {
        UnityEngine.Object.Destroy(gameObject, 10f);
    }
    public virtual void Update()
    {
        // Fixed 0.4-unit step per frame, not scaled by frame time.
        transform.Translate(-0.4f, 0, 0);
    }
    public virtual void Main() {}
}
