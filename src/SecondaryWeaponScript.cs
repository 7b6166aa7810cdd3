/*
 * Plays the player's bomb. FireBomb triggers BombScript's growing collider, starts a camera shake
 * and a shockwave mesh, and starts a flash plane fading between two colors. Update runs two
 * timers: one takes the shockwave through the Expand, Emit and Collapse states, and the other runs
 * the flash over flashTargetTime. Each object is hidden when its timer ends.
 */
using UnityEngine;

public class SecondaryWeaponScript : MonoBehaviour 
{
	public static SecondaryWeaponScript instance;
	
	[SerializeField] private BombScript bombscript;
	[SerializeField] private MeshRenderer shockWave1;
	[SerializeField] private MeshRenderer flashPlane;
	
	private bool isBombing;
	private float bombLerp;
	private float bombTimePassed;
	private float bombTimeOut = 1.0f;
	private float bombTimeEmit = 0.01f;
	private BombState stateOfBomb;
	/// <summary>
	/// This is captured when the bomb fires. Update pins the shockwave to it every frame, so the
	/// wave stays where it fired even if this object moves.
	/// </summary>
	private Vector3 bombCenter; 
	
	[SerializeField] private float effectValueStart = 1.0f;
	private float effectLerp;
	private float effectTargetTime = 0.2f;
	private float effectPassedTime;
	
	[SerializeField] private Color flashPlaneStartColor;
	[SerializeField] private Color flashPlaneEndColor;
	[SerializeField] private Color blendColor;
	
	private float flashLerp;
	[SerializeField] private float flashTargetTime = 0.2f;
	private float flashPassedTime;
	private bool isFlashing;
	
	
	private enum BombState
	{
		Expand,
		Emit,
		Collapse
	}
	
	private void Awake()
	{
		instance = this;
	}
	
	public void FireBomb()
	{
		
		this.flashPlane.gameObject.SetActive(true);
		this.bombscript.Explode();
		
		PlayBombShader();
		
		this.shockWave1.material.SetFloat("_Effect", 1f);
		
		this.flashPlane.material.SetColor("_FlareColor", this.flashPlaneStartColor);
		this.blendColor = this.flashPlaneStartColor;
		
	}
	
	private void PlayBombShader()
	{
		this.bombCenter = transform.position;
		this.shockWave1.gameObject.SetActive(true);
		this.shockWave1.transform.localScale = Vector3.zero;
		this.stateOfBomb = BombState.Expand;
		this.bombTimePassed = 0f;
		this.flashPassedTime = 0f;
		this.isBombing = true;
		this.isFlashing = true;
		MainManagerScript.Instance.ShakeCameras(0.8f);
	}
	
	private void ChangeBombShader(float effectIN)
	{
		this.shockWave1.renderer.material.SetFloat("_Effect", effectIN);	
	}
	
	private void DoneBombing()
	{
		this.shockWave1.transform.localScale = Vector3.zero;
		this.shockWave1.gameObject.SetActive(false);
	}
	
	private void Update()
	{
	

		if(this.isBombing)
		{
			this.shockWave1.transform.position = this.bombCenter;
			
			switch(this.stateOfBomb)
			{
			case BombState.Expand:
				// The ratio is taken before the timer advances, so the first Expand frame shows
				// scale 0. With bombTimeOut at 1, the mesh reaches 6000 after about one second.
				this.bombLerp = this.bombTimePassed / this.bombTimeOut;
				this.shockWave1.transform.localScale = Vector3.one * this.bombLerp * 6000f;
				if(this.bombLerp >= 1f)
				{
					this.bombTimePassed = 0f;
					this.stateOfBomb = BombState.Emit;
					// Returning here, and on the other state changes, exits Update, so the flash
					// timer below also skips that frame.
					return;
				}
				else
				{
					
					this.bombTimePassed += Time.deltaTime;
					ChangeBombShader(1.0f);
				}
				break;
				
			case BombState.Emit:
				
				// Emit holds the full wave for bombTimeEmit, 0.01 s. At 60 frames per second a
				// single frame already passes it.
				this.bombLerp = this.bombTimePassed / this.bombTimeEmit;
				if(this.bombLerp >= 1f)
				{
					this.bombTimePassed = 0f;
					this.stateOfBomb = BombState.Collapse;
					return;
				}
				else
				{
					this.bombTimePassed += Time.deltaTime;
				}
				break;
				
			case BombState.Collapse:
				this.bombLerp = this.bombTimePassed / this.bombTimeOut;
				// The _Effect value falls from 1 toward 0 over bombTimeOut, while the scale stays
				// at full size.
				float scaleOut = 1f - this.bombLerp;
				if(this.bombLerp >= 1f)
				{
					isBombing = false;
					this.bombTimePassed =0f;
					DoneBombing();
					return;
				}
				else
				{
					this.bombTimePassed += Time.deltaTime;
					ChangeBombShader(scaleOut);
				}
				break;
				
			}
		}
		
		if(this.isFlashing)
		{
			this.flashPassedTime += Time.deltaTime;
			this.flashLerp = this.flashPassedTime / this.flashTargetTime;
			this.blendColor = Color.Lerp(this.flashPlaneStartColor, this.flashPlaneEndColor, this.flashLerp);
			this.flashPlane.material.SetColor("_FlareColor", this.blendColor);
			if(this.flashLerp >= 1f)
			{
				this.isFlashing = false;
				this.flashPlane.gameObject.SetActive(false);
			}
			
		}
		
	
	
	}
}
