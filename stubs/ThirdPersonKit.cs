// Stand-in for the third-person kit the game was built on (outside code, not on these machines):
// the follow camera, of which only enabled is used, and the character on the Player object.
using UnityEngine;

public class vThirdPersonCamera : MonoBehaviour { }

public class ThirdPersonCharacter : MonoBehaviour
{
	public float health = 100f, max_health = 100f;

	// The medic kit heals the character to full.
	void use_medic_kit()
	{
		health = max_health;
		print("healed to " + health);
	}
}
