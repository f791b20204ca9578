/*
 * Keeps a character's boost fire effect hidden whenever boost is not active and exposes the
 * character's material. When enabled, it also passes its alternate-sound setting to the sounds
 * manager.
 */
using UnityEngine;

public class PlayerCharacter : MonoBehaviour {
	
	public GameObject boostFireObj;
	public ParticleAtrractor magnetParticleScript;
	
	public GameObject materialGO;
	
	private Material playerMaterial;
	
	public Material PlayerMaterial
	{
		get { return playerMaterial; }
	}
	
	public bool shouldCheckAlternateSoundFirst = false;
	
	// Use this for initialization
	void Start () 
	{
		if (boostFireObj != null && !PowerUpsManager.Instance.IsBoostActivated)
		{
			boostFireObj.SetActiveRecursively(false);
		}
		
		// materialGO must have a Renderer; Renderer.material gives this renderer its own material
		// instance, so edits through PlayerMaterial touch only this character.
		playerMaterial = materialGO.GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () 
	{		
	}
	
	internal void DisableFireStrip ()
	{
		if (boostFireObj != null && !PowerUpsManager.Instance.IsBoostActivated)
		{
			boostFireObj.SetActiveRecursively(false);
		}
	}
	
	void OnEnable ()
	{
		if (boostFireObj != null && !PowerUpsManager.Instance.IsBoostActivated)
		{
			boostFireObj.SetActiveRecursively(false);
		}
		
		// Runs on every enable, so the character enabled most recently decides this setting.
		SoundsManager.Instance.willCheckAlternateSoundsFirst = shouldCheckAlternateSoundFirst;
	}
}
