using UnityEngine;

public class Background : MonoBehaviour {

	public Texture[] textures;
	public float speed = 0.1f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Repeat keeps the offset in [0,1), so with speed 0.1 the scroll loops every 10 seconds.
		float y = Mathf.Repeat (Time.time * speed, 1);
		Vector2 offset = new Vector2 (0, y);
		// This writes to sharedMaterial, which every renderer using that material sees.
		GetComponent<Renderer> ().sharedMaterial.SetTextureOffset ("_MainTex", offset);
	}

	public void SetMaterial(int num){
		GetComponent<Renderer> ().material.mainTexture = textures [num];
	}
}
