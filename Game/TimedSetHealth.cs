/*
 * After delay seconds, sets the linked enemy's Health to the given value, then removes this
 * component so the change happens once.
 */
using UnityEngine;
public class TimedSetHealth : MonoBehaviour 
{
    public Enemy enemy;
    public float delay;
    public float health;

	void Start () 
    {
	    if(enemy == null)
        {
            Debug.LogError("enemy is null on TimedSetHealth!");
        }
	}
	
	void Update () 
    {
        delay -= Time.deltaTime;
        if(delay <= 0)
        {
            enemy.Health = health;
            Destroy(this);
        }
    }
}
