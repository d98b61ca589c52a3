using UnityEngine;

public enum PowerUpType{
	SHIELD_ENERGY,
	SPECIAL_WEAPON
}

/// <summary>
/// Pickup that grants shield or special energy when the player comes close. Each frame, within
/// attractDistance it homes in at speed. Farther away, it eases toward the player's y and then
/// counts down life once within 2 units in y, destroying itself when life runs out. Within 5 units
/// it adds powerValue, spawns a pickup text, plays the clip and is destroyed immediately.
/// </summary>
public class PowerUp : MonoBehaviour {

	public AudioClip clip;
	public float life = 1.0f;
	public float attractDistance = 50f;
	public float speed = 75f;
	public PowerUpType powerType = PowerUpType.SPECIAL_WEAPON;
	public float powerValue = 0.25f;

	bool done;
	Player player;

	// Use this for initialization
	public void Start () {
		done = false;
	}
	
	// Update is called once per frame
	public void Update () {

		if( done )
		{
			return;
		}

		// The player is looked up lazily and retried each frame until GameManager has one.
		if( player == null )
		{
			player = GameManager.Instance.Player;

			if( player == null )
			{
				return;
			}
		}

		// While the player is invulnerable, attraction, expiry and collection all pause.
		if( player.Invulnerable )
		{
			return;
		}
		
		float distance = Vector3.Distance( player.transform.position, transform.position );
		
		if( distance < attractDistance )
		{
			transform.position += (player.transform.position - transform.position).normalized * Time.deltaTime * speed;
		}
		else
		{
			// Life only counts down once the pickup is level with the player, so it does not
			// expire while still drifting into line.
			if( Mathf.Abs(player.transform.position.y - transform.position.y) > 2	)
			{
				transform.position = Vector3.Lerp( transform.position, 
				                                   new Vector3(transform.position.x, player.transform.position.y, transform.position.z),
				                                   Time.deltaTime * speed
				                                 );

			}
			else
			{
				life -= Time.deltaTime;

				if( life <= 0 )
				{
					GameObject.Destroy( this.gameObject );
				}
			}
		}

		// Uses the distance measured before this frame's movement.
		if( distance < 5.0f )
		{
			// Set before the grant so no later Update can apply the power a second time.
			done = true;

			if( this.powerType == PowerUpType.SHIELD_ENERGY )
			{
				player.ShieldEnergy += this.powerValue;
				GameObject.Instantiate(Resources.Load("HealthPickupText"), transform.position, Quaternion.Euler(90,0,0));
			}
			else if( this.powerType == PowerUpType.SPECIAL_WEAPON )
			{
				player.SpecialEnergy += this.powerValue;
				GameObject.Instantiate(Resources.Load("SpecialPickupText"), transform.position, Quaternion.Euler(90,0,0));
			}

			if( clip != null )
			{
				AudioSource.PlayClipAtPoint(clip, transform.position);
			}

			GameObject.DestroyImmediate( this.gameObject );
		}
	}
}
