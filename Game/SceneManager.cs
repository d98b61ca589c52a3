/*
 * On Awake, spawns the GameManager prefab if no instance exists yet, then passes the serialized
 * key to HttpServiceManager.
 */
using UnityEngine;
using RealmGames;

public class SceneManager : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;
    [SerializeField] private string PrivateKey;

	private void Awake()
	{
        if (gameManager == null)
            Debug.LogError("GAMEMANAGER PREFAB NULL");

        if (GameManager.Instance == null) 
        {
            Debug.Log("GameManager is null, spawing...");
            Instantiate(gameManager);
        }
        HttpServiceManager.Instance.PrivateKey = PrivateKey;
	}
}
