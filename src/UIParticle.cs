/*
 * A pooled UI sprite that flies from a spawn point to a named target anchor and, on arrival,
 * credits a value or inventory item through that anchor's handler. One of the Init3D, Init2D or
 * InitScreenPoint overloads places it and sets up the first phase. Update then runs that phase (a
 * decaying random blow, an animation lasting AnimationLenght seconds, or nothing) and afterwards
 * homes on the target with acceleration-limited speed. Arrival goes through PreArrive, which
 * credits once, and then the object returns to its pool. Pool callbacks reset per-flight state and
 * keep the static all_particles list in step.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using GameLogicEngine;
using MEC;

public class UIParticle : MonoBehaviour,IFastPoolItem {
	/// <summary>
	/// Shared by every particle and looked up by scene object name only while null; init and
	/// UpdateCanvas fetch canvas from different objects, so whichever runs first decides its
	/// source.
	/// </summary>
	public static Canvas canvas;
	public static RectTransform parent;

	public enum InitMovingType {
		Animation,
		Blow,
		None
	}
	/// <summary>
	/// Chooses the first phase in Update; Blow is the default.
	/// </summary>
	public InitMovingType InitMoveType = InitMovingType.Blow;

	RectTransform self_transform;
	RectTransform Target;
	UIParticleArriveHandler TargetArriveHandler;
	public float MinInitialSpeed;
	public float MaxInitialSpeed;
	public float InitialAcceleration;

	public float TargetAcceleration;
	public float MaxTargetSpeed;

	public string TargetName;

	/// <summary>
	/// Holds the particles currently out of the pool: added in OnFastInstantiate, removed in
	/// OnFastDestroy.
	/// </summary>
	public static List<UIParticle> all_particles = new List<UIParticle>();

	/// <summary>
	/// In the Blow phase this is a velocity in anchoredPosition units per second; while homing only
	/// its magnitude is used, as the step length per second.
	/// </summary>
	Vector2 CurrentSpeed;
    Vector2 StartBlowSpeed;

	public float BlowCoeff = 1;

	Animation anim;
	/// <summary>
	/// False during the first phase, true once the particle homes on Target.
	/// </summary>
	bool isMoveTypeSwitched;

	public double Value;
    public InventoryItem Item;

    public Image Icon;

	public float AnimationLenght = 0;
	/// <summary>
	/// Keeps anim.Play from restarting the clip on every Animation-phase frame.
	/// </summary>
	bool AnimationWasPlayed = false;
	Vector3 WorldPosition;

	FastPool itsPool;

	void Start () 
	{
		self_transform = transform as RectTransform;

		TargetArriveHandler = UIParticleManager.Instance.GetHandler(TargetName);

		Target = TargetArriveHandler.ArriveAnchor;

		anim = this.GetComponent<Animation>();

		if(Icon==null)
		{
			Icon = this.transform.GetChild(0).GetComponent<Image>();
		}
	}

	/// <summary>
	/// Re-resolves references whenever any is missing, because OnFastInstantiate calls OnSpawned,
	/// and so this method, possibly before Start has run on a new object.
	/// </summary>
	void init()
	{
		if(self_transform==null  || Target==null || Icon == null)
		{
			self_transform = transform as RectTransform;
			TargetArriveHandler = UIParticleManager.Instance.GetHandler(TargetName);

			Target = TargetArriveHandler.ArriveAnchor;

			anim = this.GetComponent<Animation>();

			if(Icon==null)
			{
				Icon = this.transform.GetChild(0).GetComponent<Image>();
			}
		}

		if(canvas==null)
		{
			canvas  = GameObject.Find("GameUICanvas").GetComponent<Canvas>();
		}

		if(parent == null)
		{
			parent = GameObject.Find("DynamicCanvas").GetComponent<RectTransform>();
		}
	}

	/// <summary>
	/// Started on MEC's clock; it ends the first phase after delay seconds.
	/// </summary>
	IEnumerator<float> SwitchMovingType(float delay)
	{
		yield return Timing.WaitForSeconds(delay);

		isMoveTypeSwitched = true;
	}

	// Update is called once per frame
	void Update () 
	{
		init();

		if(!isMoveTypeSwitched)
		{
			switch(InitMoveType)
			{
				case InitMovingType.Blow:
				// Speed drops linearly toward zero by InitialAcceleration per second, and homing
				// starts below a speed of about 0.32; for example a 500 speed with
				// InitialAcceleration 1000 blows for about half a second.
				CurrentSpeed = Vector3.MoveTowards(CurrentSpeed, Vector3.zero, InitialAcceleration*Time.unscaledDeltaTime);

					if(CurrentSpeed.sqrMagnitude<0.1f)
					{
					isMoveTypeSwitched = true;
					}

					self_transform.anchoredPosition += CurrentSpeed * Time.unscaledDeltaTime;

					break;

				case InitMovingType.Animation:

					// A new coroutine starts on every frame until the first one sets the flag, so
					// homing begins AnimationLenght seconds after the first Animation-phase frame.
					Timing.RunCoroutine( SwitchMovingType(AnimationLenght));
					if(anim!=null && !AnimationWasPlayed)
					{
						anim.Play();
						AnimationWasPlayed = true;
					}

					// Re-projects the stored world point each frame so the particle keeps tracking
					// it while the camera moves.
					UpdateScreenSpace(WorldPosition);

					break;
				case InitMovingType.None:

					isMoveTypeSwitched = true;
					break;
			}
		}
		else
		{
			// Homing uses world positions: speed ramps toward MaxTargetSpeed at
			// TargetAcceleration, MoveTowards never steps past Target, and arrival triggers within
			// the square root of 0.1 world units.
			Vector2 directionToTarget = Target.position - this.transform.position;
			Vector3 targetSpeed = directionToTarget.normalized * MaxTargetSpeed;

			CurrentSpeed = Vector3.MoveTowards(CurrentSpeed, targetSpeed, TargetAcceleration * Time.unscaledDeltaTime);

			if(directionToTarget.sqrMagnitude<0.1f)
			{
				OnArrive();
			}
			else
			{
				self_transform.position = Vector2.MoveTowards(self_transform.position, Target.position, CurrentSpeed.magnitude * Time.unscaledDeltaTime);
			}
		}
	
	}

	/// <summary>
	/// Credits, then despawns; itsPool is cleared, so a second call neither credits nor despawns
	/// again.
	/// </summary>
	public void OnArrive()
	{
		PreArrive();

		if(itsPool!=null)
		{
			itsPool.FastDestroy(gameObject);
			itsPool = null;
		}
	}
	bool isPreviouslyArrived;

	/// <summary>
	/// Can be called on its own to credit before the flight ends; the flag stops a double credit
	/// and is cleared again in OnFastInstantiate.
	/// </summary>
	public void PreArrive()
	{
		if(isPreviouslyArrived)
			return;

		isPreviouslyArrived = true;

		if(TargetArriveHandler)
		{
			// Value is credited even when an Item is carried; after the Init3D item overload it is
			// the 0 set in OnFastInstantiate.
			TargetArriveHandler.Arrive(Value);
            if (Item != null) {
                TargetArriveHandler.Arrive(Item);
            }
        }
	}

	void OnSpawned()
	{
		init();

		BlowCoeff = 1;

		AnimationWasPlayed = false;
		if(anim!=null && anim.isPlaying)
		{
			anim.Stop();
		}

		isMoveTypeSwitched = false;

		this.transform.localScale = Vector3.one;
		// Makes the particle a square as wide as the target anchor.
		self_transform.sizeDelta = new Vector2(Target.rect.width,Target.rect.width);
	}

	void OnDespawned()
	{
		if(anim!=null && anim.isPlaying)
		{
			anim.Stop();
		}
	}

	void UpdateCanvas()
	{
		if(canvas==null)
		{
			canvas = GameObject.Find("DynamicCanvas").GetComponent<Canvas>();
		}

		if(parent==null)
		{
			parent = GameObject.Find("DynamicCanvas").GetComponent<RectTransform>();
		}
	}

	/// <summary>
	/// Maps world to screen pixels, then to a canvas-local offset from the canvas centre divided by
	/// scaleFactor; e.g. a 1920x1080 canvas at scale 2 turns screen point (1160, 540) into (100,
	/// 0).
	/// </summary>
	void UpdateScreenSpace(Vector3 world_position)
	{
		UpdateCanvas();

		if(canvas!=null)
		{
			if(Camera.main!=null)
			{
				Rect CanvasPixelRect = canvas.pixelRect;

				float VpWidth = CanvasPixelRect.width / 2;
				float VpHeight = CanvasPixelRect.height / 2;

				Vector3 ScreenP = Camera.main.WorldToScreenPoint(world_position);

				Vector3 LocalPos = ScreenP - new Vector3(VpWidth, VpHeight);
				LocalPos = new Vector3(LocalPos.x / canvas.scaleFactor, LocalPos.y / canvas.scaleFactor);

				this.transform.localPosition = LocalPos;
			}
		}

	}

	void InitMove()
	{
		if( InitMoveType == InitMovingType.Blow)
		{
			// insideUnitCircle has length below 1, so the actual starting speed can fall below
			// MinInitialSpeed.
			StartBlowSpeed = Random.insideUnitCircle * Random.Range(MinInitialSpeed, MaxInitialSpeed) * BlowCoeff;
			CurrentSpeed = StartBlowSpeed;
		}
	}

	public void Init3D(Vector3 world_position,double value)
	{
		Value = value;

		WorldPosition = world_position;
		UpdateScreenSpace(world_position);

		InitMove();
	}

    public void Init3D(Vector3 world_position, InventoryItem item) {
        Item = item;

        WorldPosition = world_position;
        UpdateScreenSpace(world_position);

        InitMove();
    }

    /// <summary>
    /// Setting isMoveTypeSwitched skips the first phase, but in Blow mode InitMove still sets a
    /// random starting velocity whose magnitude the homing phase then starts from.
    /// </summary>
    public void Init2D(Vector2 position, double value, Sprite image,InventoryItem item) {
        Item = item;

        UpdateCanvas();

        this.transform.localPosition = position;

        Value = value;

        Icon.sprite = image;

        isMoveTypeSwitched = true;

        InitMove();
    }

    /// <summary>
    /// Unlike the overloads taking a sprite, this one keeps the InitMoveType phase.
    /// </summary>
    public void Init2D(Vector2 position, double value)
	{
		UpdateCanvas();

		this.transform.localPosition = position;

		Value = value;

		InitMove();
	}

	public void Init2D(Vector2 position, double value, Sprite image)
	{
		UpdateCanvas();

		this.transform.localPosition = position;

		Value = value;

		Icon.sprite = image;

		isMoveTypeSwitched = true;

		InitMove();
	}

	/// <summary>
	/// Same centre-offset mapping as UpdateScreenSpace, but from a point already in screen pixels.
	/// </summary>
	public void InitScreenPoint(Vector3 screen_point)
	{
		UpdateCanvas();

		if(canvas!=null)
		{
			Rect CanvasPixelRect = canvas.pixelRect;

			float VpWidth = CanvasPixelRect.width / 2;
			float VpHeight = CanvasPixelRect.height / 2;

			Vector3 LocalPos = screen_point - new Vector3(VpWidth, VpHeight);
			LocalPos = new Vector3(LocalPos.x / canvas.scaleFactor, LocalPos.y / canvas.scaleFactor);

			this.transform.localPosition = LocalPos;
		}

		InitMove();
	}

	public void OnFastInstantiate(FastPool pool)
	{
		// Per-flight state is reset before OnSpawned so the particle starts in a clean, uncredited
		// state.
		itsPool = pool;
		// Reset here because pooled objects are reused and would otherwise never credit again, or
		// credit the value or item of their last flight.
		isPreviouslyArrived = false;
		Value = 0;
		Item = null;

		all_particles.Add(this);

		OnSpawned();
	}

	public void OnFastDestroy()
	{
		all_particles.Remove(this);
		OnDespawned();
	}
}
