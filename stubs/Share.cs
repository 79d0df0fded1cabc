// Stand-in for the phone's share sheet: prints what it would share.
using UnityEngine;

public class Share : MonoBehaviour
{
	public void share_game()
	{
		print("share: market://details?id=" + Application.identifier);
	}
}
