// Stand-in for the first-person shooter kit the game was built on (outside code, not on these
// machines): FPSController, GunHanddle, TouchScreenVal and the bullet's Damage, as the game calls them.
using UnityEngine;

public class FPSController : MonoBehaviour
{
	public bool stabilized;

	// The stabilizer item steadies the aim.
	void use_stablizer()
	{
		stabilized = true;
		print("aim steadied");
	}
}

public class GunHanddle : MonoBehaviour
{
	public bool zoomed;

	// Fires one round and reports it to the game's GUI.
	public void Shoot()
	{
		print("round fired");
		GameObject.FindGameObjectWithTag("ingamegui").SendMessage("bullet_shooted");
	}

	public void Zoom()
	{
		zoomed = !zoomed;
		print(zoomed ? "scope zoomed in" : "scope zoomed out");
	}
}

public class TouchScreenVal { }

public class DamageBase : MonoBehaviour
{
	public int Damage;
}

public class Damage : DamageBase
{
	// The bullet is spent.
	void Active()
	{
		Destroy(gameObject);
	}
}
