// Stand-in for the ad and billing services on the ads_obj object: an ad is only printed, and the
// purchase to remove ads is always answered unpaid, so nothing is bought and ads stay.
using UnityEngine;

public class Ads : MonoBehaviour
{
	void start_ad()
	{
		print("ad shown");
	}

	void buy_remove_ads()
	{
		print("remove ads: purchase not paid, ads stay");
	}
}
