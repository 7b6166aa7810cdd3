/*
 * Drives the player's primary fire. Bullets alternate between the active turrets, drawn from the
 * AmmunitionManager pool, and each shot starts a short muzzle flare on its side. A timed missile
 * volley fires from every holder. Awake picks day or night flare colors from the current scene,
 * SetupPrimaryWeapon chooses which turrets are active, and SetUpMissleValues derives the missile
 * cooldown from the machine gun level. Shoot is called from outside and does not limit the bullet
 * rate itself, while Update animates the flares and counts the missile cooldown down.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrimaryWeaponScript : MonoBehaviour 
{
	public static PrimaryWeaponScript instance;
	
	[HideInInspector] 
	public GameObject[] myTurrets;
	[HideInInspector] 
	public GameObject[] myMissleHolders;
	public int numberOfTurrets = 2;
	private BulletScript bulletToBeFired;
	
	private MissileScript missleToBeFired;
	private MissileScriptHoming homingMissileToBeFired;
	private List<GameObject> activeTurrets = new List<GameObject>();
	private float missileCoolDownOriginal = 1.0f;
	/// <summary>
	/// This starts at 0, so a volley can fire on the first Shoot unless SetUpMissleValues has
	/// already set it.
	/// </summary>
	private float missileCoolDown;
	[SerializeField] private float missileCoolDownOriginalStartValue = 2.0f;
	private float litTimeLeft = 0.04f;
	private float litTimeRight = 0.04f;
	private bool leftBullet;
	
	private bool isGamePaused;
	
	[SerializeField] private Color firePrimaryStartColorDAY;
	[SerializeField] private Color firePrimaryEndColorDAY;
	
	[SerializeField] private Color firePrimaryStartColorNIGHT;
	[SerializeField] private Color firePrimaryEndColorNIGHT;
	
	[SerializeField, HideInInspector] private Renderer fireLeftRenderer;
	[SerializeField, HideInInspector] private Renderer fireRightRenderer;
	
	/// <summary>
	/// For each side, isLit marks a running flash, and the In and Out flags choose its fade-in or
	/// fade-out half.
	/// </summary>
	private bool isLitLeft, isLitRight;
	private bool leftLightIn, leftLightOut;
	private bool rightLightIn, rightLightOut;
	private float passedLitTimeLeft, passedLitTimeRight;
	private float lerpValueLeft, lerpValueRight;
	
	[SerializeField, HideInInspector] private UISprite leftFlare;
	[SerializeField, HideInInspector] private UISprite rightFlare;
	
	private int traceCounter;
	private int traceCounterTargetOriginalStartValue = 7;
	private int traceCounterTarget;
	
	private Color currentStartColorFlare;
	private Color currentEndColorFlare;
	
	private void Awake()
	{
		instance = this;
	
		// Only the Level1Dag scene uses the day colors. Every other scene gets the night pair.
		this.currentStartColorFlare = (MainManagerScript.Instance.CurrentScene == Scene.Level1Dag) ? this.firePrimaryStartColorDAY : this.firePrimaryStartColorNIGHT;
		this.currentEndColorFlare = (MainManagerScript.Instance.CurrentScene == Scene.Level1Dag) ? this.firePrimaryEndColorDAY : this.firePrimaryEndColorNIGHT;
		
		fireLeftRenderer.material.SetColor("_FlareColor",this.currentStartColorFlare);
		fireRightRenderer.material.SetColor("_FlareColor",this.currentStartColorFlare);
		
		this.leftFlare.alpha = 0f;
		this.rightFlare.alpha = 0f;
	}
	
	private void OnEnable()
	{
		MainManagerScript.ChangePauseState += HandleChangePauseState;
	}
	
	private void OnDisable()
	{
		MainManagerScript.ChangePauseState -= HandleChangePauseState;
	}
	
	private void HandleChangePauseState (bool isPaused)
	{
		this.isGamePaused = isPaused;
	}
	
	public void SetupPrimaryWeapon()
	{
		// Clearing first stops repeated setup calls from stacking turrets. A count of 1 uses index
		// 1 alone, 2 uses the outer pair at 0 and 2, and 3 uses all three. Any other count changes
		// no turret and leaves activeTurrets empty.
		this.activeTurrets.Clear();
		
		switch(this.numberOfTurrets)
		{
				
		case 1:
			
			this.myTurrets[0].SetActive(false);
			
			this.myTurrets[1].SetActive(true);
			this.activeTurrets.Add(this.myTurrets[1]);
			
			this.myTurrets[2].SetActive(false);
			
			break;
			
		case 2:
			
			this.myTurrets[0].SetActive(true);
			this.activeTurrets.Add(this.myTurrets[0]);
			
			this.myTurrets[1].SetActive(false);
			
			this.myTurrets[2].SetActive(true);
			this.activeTurrets.Add(this.myTurrets[2]);
			
			break;
			
		case 3:
			
			this.myTurrets[0].SetActive(true);
			this.activeTurrets.Add(this.myTurrets[0]);
			this.myTurrets[1].SetActive(true);
			this.activeTurrets.Add(this.myTurrets[1]);
			this.myTurrets[2].SetActive(true);
			this.activeTurrets.Add(this.myTurrets[2]);
			break;
			
		}
		
		
		// GameScript is told that setup is done only after the turret list has been rebuilt.
		GameScript.Instance.DoneSettingUpPlayerData();
	}
	
	public void SetUpMissleValues()
	{
		// Missile cooldown shrinks with machine gun level. At level 6, t is 0.5, so with the
		// default start value of 2.0 the cooldown is Lerp(2.0, 0.15, 0.5) = 1.075 s. Level 1 gives
		// the start value, and level 11 or higher gives 0.15.
		float t = (LevelManagerScript.Instance.playerMachinegunLevel - 1f) / 10f;
		this.missileCoolDownOriginal = Mathf.Lerp(this.missileCoolDownOriginalStartValue, 0.15f, t);
		this.missileCoolDown = this.missileCoolDownOriginal;
		// The trace target falls from 7 toward 3 as the level rises and is rounded up. Level 3
		// gives Lerp(7, 3, 0.3) = 5.8, stored as 6.
		this.traceCounterTarget = Mathf.CeilToInt(Mathf.Lerp(this.traceCounterTargetOriginalStartValue, 3f, LevelManagerScript.Instance.playerMachinegunLevel / 10f));
	}

	/// <summary>
	/// Each flare ramps in over litTime and back out over the same time, so one flash lasts about
	/// 0.08 s. The fade-out starts on the frame after the fade-in ends.
	/// </summary>
	private void Update()
	{
		// The flare animation runs before the pause check, so flashes finish even while paused.
		// Only the missile cooldown below stops.
		if(this.isLitLeft)
		{
			if(this.leftLightIn)
			{
				this.passedLitTimeLeft += Time.deltaTime;
				this.lerpValueLeft = this.passedLitTimeLeft / this.litTimeLeft;
				Color color = Color.Lerp(this.currentStartColorFlare, this.currentEndColorFlare, this.lerpValueLeft);
				this.fireLeftRenderer.material.SetColor("_FlareColor", color);
				this.leftFlare.alpha = lerpValueLeft;
				
				if(this.passedLitTimeLeft >= this.litTimeLeft)
				{
					this.leftLightIn = false;
					this.leftLightOut = true;
					this.passedLitTimeLeft = 0f;
				}
			}
			else if(this.leftLightOut)
			{
				this.passedLitTimeLeft += Time.deltaTime;
				this.lerpValueLeft = this.passedLitTimeLeft / this.litTimeLeft;
				Color color = Color.Lerp(this.currentEndColorFlare, this.currentStartColorFlare, this.lerpValueLeft);
				this.fireLeftRenderer.material.SetColor("_FlareColor", color);
				this.leftFlare.alpha = (1f - lerpValueLeft);
				
				if(this.passedLitTimeLeft >= this.litTimeLeft)
				{
					this.isLitLeft = false;
					this.leftLightOut = false;
					this.passedLitTimeLeft = 0f;
				}
			}
		}
		
		if(this.isLitRight)
		{
			if(this.rightLightIn)
			{
				this.passedLitTimeRight += Time.deltaTime;
				this.lerpValueRight = this.passedLitTimeRight / this.litTimeRight;
				Color color = Color.Lerp(this.currentStartColorFlare, this.currentEndColorFlare, this.lerpValueRight);
				this.fireRightRenderer.material.SetColor("_FlareColor", color);
				this.rightFlare.alpha = this.lerpValueRight;
				
				if(this.passedLitTimeRight >= this.litTimeRight)
				{
					this.rightLightIn = false;
					this.passedLitTimeRight = 0f;
					this.rightLightOut = true;
				}
			}
			else if(this.rightLightOut)
			{
				this.passedLitTimeRight += Time.deltaTime;
				this.lerpValueRight = this.passedLitTimeRight / this.litTimeRight;
				Color color = Color.Lerp(this.currentEndColorFlare, this.currentStartColorFlare, this.lerpValueRight);
				this.fireRightRenderer.material.SetColor("_FlareColor", color);
				this.rightFlare.alpha = 1f - this.lerpValueRight;
				if(this.passedLitTimeRight >= this.litTimeRight)
				{
					this.isLitRight = false;
					this.rightLightOut = false;
					this.passedLitTimeRight = 0f;
				}
			}
		}
		
		
		
		if(this.isGamePaused)
		{
			return;
		}
		
		
		// The cooldown keeps falling below zero between volleys. Shoot compares it with 0 and
		// restores the full value after a volley.
		this.missileCoolDown -= Time.deltaTime;
	}
	
	public void Shoot()
	{
		// A bullet fires only while more than two remain in the pool, so the last two are never
		// drawn. Each bullet is taken from the front of the list and removed; BulletScript's
		// DespawnMe appends it again.
		if(AmmunitionManager.Instance.playerBulletsList.Count > 2)
		{
			// leftBullet is toggled before use, so the first shot fires from activeTurrets[0].
			// Right-side shots use activeTurrets[1], or [0] when only one turret is active.
			this.leftBullet = !this.leftBullet;
			
			this.bulletToBeFired = AmmunitionManager.Instance.playerBulletsList[0];
			AmmunitionManager.Instance.playerBulletsList.RemoveAt(0);
			this.bulletToBeFired.transform.position = this.activeTurrets[leftBullet || this.activeTurrets.Count == 1 ? 0 : 1].transform.position;
			this.bulletToBeFired.bulletSide = leftBullet ? BulletScript.Side.Left : BulletScript.Side.Right;
			this.bulletToBeFired.FireBullet();
			
			if(this.leftBullet)
			{
				LightLeftSide();
			}
			else
			{
				LightRightSide();
			}
			
		}
		
			
		// In the Slutspel state bullets still fire, but missiles stop.
		if(MainManagerScript.Instance.currentGameState == gameState.Slutspel)
			return;
		
		if(this.missileCoolDown <= 0f)
		{
			
			// Each cooldown fires one missile per holder, as long as more than two missiles remain
			// in the pool. Even-indexed holders pass true for isLeft, and odd ones pass
			// false.
			for(int i = 0; i < this.myMissleHolders.Length; ++i)
			{
				if(AmmunitionManager.Instance.playerMisslesList.Count > 2)
				{
					this.missleToBeFired = AmmunitionManager.Instance.playerMisslesList[0];
					AmmunitionManager.Instance.playerMisslesList.RemoveAt(0);
					Vector3 rndPos = new Vector3(0f, Random.Range(-3f, 3f), 0f);
					this.missleToBeFired.transform.position = this.myMissleHolders[i].transform.position;
					bool isLeft = (i % 2 == 0);
					
					this.missleToBeFired.FireMissle(isLeft);

				}
				
			}
			
			// The cooldown resets even when the pool was too small to fire any missile.
			this.missileCoolDown = this.missileCoolDownOriginal;
		}
		
		
		
		
		
		
	}
	
	

	
	/// <summary>
	/// Both Light methods reset their side's timer and In/Out flags, so a new shot on a side that
	/// is still flashing starts its fade-in over.
	/// </summary>
	private void LightRightSide()
	{
		PlayerScript.Instance.StartRightShell(Time.time);
		this.passedLitTimeRight = 0f;
		this.rightLightIn = true;
		this.rightLightOut = false;
		this.isLitRight = true;
	}
	
	private void LightLeftSide()
	{
		PlayerScript.Instance.StartLeftShell(Time.time);
		this.passedLitTimeLeft = 0f;
		this.leftLightIn = true;
		this.leftLightOut = false;
		this.isLitLeft = true;
	}
}
