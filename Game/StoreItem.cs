/*
 * Holds inspector-set data for one store item: header, class, damage, energy.
 */
using UnityEngine;

public class StoreItem : MonoBehaviour 
{
	public Texture2D itemHeader;
	public string ItemClass;
	public float Damage;
	public float SpecialEnergy;
	
	public bool SpecialWeapon;
}
