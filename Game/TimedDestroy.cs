/*
 * Destroys its game object once the set time has passed since Start; the strict test waits until
 * the remaining time goes below zero.
 */
using UnityEngine;
public class TimedDestroy : MonoBehaviour
{
    public float time;

    private float timeLeft;
	public void Start()
	{
		timeLeft = time;
	}
    public void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft < 0)
        {
            Destroy(gameObject);
        }
    }
}
