/*
 * Data record for one weapon's level, experience, purchase state, damage and special energy. The
 * parameterless constructor lets XmlSerializer create instances.
 */
using System.Xml.Serialization;
public class WeaponProfile
{
    public string  className;
    public int     level;
    public int     experience;
    public bool    purchased;
    public float   damage;
    public float   specialEnergy;
    public WeaponProfile()
    {
    }

	public WeaponProfile(string className, int level, int experience, float damage, float energy, bool purchased)
	{
		this.className = className;
		this.level = level;
		this.experience = experience;
		this.purchased = purchased;
		this.damage	   = damage;
         specialEnergy    = energy;
	}
}
