/*
 * Grows a sphere from zero to scale 20 with its trigger collider enabled, then hides it again.
 * Explode arms the growth, Update advances it each frame, and DoneExploding returns to the hidden
 * state that Awake also sets up.
 */
using UnityEngine;

public class BombScript : MonoBehaviour 
{
	
	private bool isExploding;
	
	private float duration;
	private float elapsedTime;
	private float startScale;
	private float endScale;
	public float explosionSpeed;
	
	[SerializeField, HideInInspector] private SphereCollider bombCollider;
	
	private void Awake()
	{
		this.transform.localScale = Vector3.zero;
		this.bombCollider.enabled = false;
	}
	
	public void Explode()
	{
		this.bombCollider.enabled = true;
		this.duration = 1.0f;
		this.elapsedTime = 0f;
		this.startScale = 0f;
		this.endScale = 20f;
		this.isExploding = true;
	}
	
	private void DoneExploding()
	{
		this.isExploding = false;
		this.transform.localScale = Vector3.zero;
		this.bombCollider.enabled = false;
	}
	
	
	
	private void Update()
	{
		if(this.isExploding)
		{
			this.elapsedTime += Time.deltaTime;
			// With duration 1 and explosionSpeed 2, scaleLerp reaches 1 after 0.5 s, so the growth
			// ends there. An explosionSpeed of 0 keeps scaleLerp at 0, and the growth never
			// finishes.
			float scaleLerp = this.elapsedTime / this.duration * this.explosionSpeed;
			this.transform.localScale = new Vector3(Mathf.Lerp(this.startScale, this.endScale, scaleLerp), Mathf.Lerp(this.startScale, this.endScale, scaleLerp), Mathf.Lerp(this.startScale, this.endScale, scaleLerp));
			if(scaleLerp >= 1f)
			{
				this.isExploding = false;
				DoneExploding();
			}
		}
	}
}
