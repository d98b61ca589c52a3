/*
 * Each frame pins target to a fixed position and spins it about Y at 10 degrees per second; does
 * nothing while target is null.
 */
using UnityEngine;
public class TurnTable : MonoBehaviour
{
    public Transform target;
    public Vector3 position;
    public void Update()
    {
        if (this.target != null)
        {
            this.target.position = position;
            this.target.Rotate(0.0f, 10.0f * Time.deltaTime, 0.0f);
        }
    }
}
