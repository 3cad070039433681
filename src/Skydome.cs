/*
 * Keeps a dome centred on the Player-tagged object and slowly scrolls two of its texture layers
 * sideways, continuing from the offsets already set on the material.
 */
using UnityEngine;

public class Skydome : MonoBehaviour 
{
	public float xSpeedFirst = 0.00001f;
	public float xSpeedSecond = 0.00001f;
	
	private Vector2 offsetFirst;
	private Vector2 offsetSecond;
	
	private Material mat;
	private Transform player;
	private Transform myTransform;
	
	void Start () 
	{
		mat = renderer.material;
		
		player = GameObject.FindGameObjectWithTag("Player").transform;
		myTransform = transform;
		
		offsetFirst = mat.GetTextureOffset("_Texture2");
		offsetSecond = mat.GetTextureOffset("_Texture3");
	}
	
	void Update()
	{	
		offsetFirst += new Vector2(xSpeedFirst, 0);
		mat.SetTextureOffset("_Texture2", offsetFirst);
		
		offsetSecond += new Vector2(xSpeedSecond, 0);
		mat.SetTextureOffset("_Texture3", offsetSecond);
	}
	
	/// <summary>
	/// LateUpdate runs after every Update, so the dome follows the player's position for the
	/// current frame.
	/// </summary>
	void LateUpdate()
	{
		myTransform.position = player.position;
	}
}
