/*
 * Forwards on-screen shoot and zoom presses to the GunHanddle on the same object, and at start
 * caches the in-game GUI and store components and screen scale factors against a 1280x800 layout.
 */
using UnityEngine;

[RequireComponent(typeof(FPSController))]
public class FPSInputController : MonoBehaviour
{
	private GunHanddle gunHanddle;

	public float TouchSensMult = 0.05f;

	public TouchScreenVal touchShoot;

	public TouchScreenVal touchZoom;



	public Texture2D ImgButton;

	void Start() {

		Screen.lockCursor = false;

		// Both lookups need an object tagged "ingamegui"; without it this line throws.
		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();
		store_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<store> ();

		// Float division gives the layout scale, e.g. 1920 wide gives 1920 / 1280 = 1.5.
		rx = Screen.width / native_width;
		ry = Screen.height / native_height;
	} 
	void Awake()
	{
		gunHanddle = this.GetComponent<GunHanddle>();
	}

	void Update()
	{
		if (gui_script.Mode != 0)
			return;
	}

	private InGameGUI gui_script;
	private store store_script;
	private float rx;
	private float ry;
	float native_width = 1280f;
	float native_height = 800f;

	public GUIStyle zoom_btn;
	public Rect zoom_btnR;
	public GUIStyle shoot_btn;
	public Rect shoot_btnR;

	public void shoot_pressed()
	{
		// Fetches the GunHanddle again if the cached reference is null.
		if (gunHanddle == null)
			gunHanddle = this.GetComponent<GunHanddle> ();
		gunHanddle.Shoot ();



			
	}



	public void zoom_pressed()
	{
		if (gunHanddle == null)
			gunHanddle = this.GetComponent<GunHanddle> ();
		gunHanddle.Zoom ();
	}

}
