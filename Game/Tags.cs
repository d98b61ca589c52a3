/*
 * String constants for object tags; Player.Start assigns PLAYER to itself.
 */
using UnityEngine;
public class Tags
{
    public const string ENEMY = "enemy";
    public const string PLAYER = "Player";
}
