/*
 * Shows an on-screen virtual joystick and turns touch input into joystick events. It handles
 * EasyTouch joystick touch events and lets one finger at a time own the joystick. Each screen
 * position is converted to a world position through the 2D camera. The button transform is moved
 * within a radius around the center transform, and the resulting axis is published through static
 * events that carry a DlgJoystickParam. In dynamic mode, a touch below and to the left of
 * _dynamicTouchArea moves the center under the finger, and dragging past the radius drags the
 * center along. CacheValue derives the radius, thresholds and clamp box from the placed
 * transforms, so it must run before the geometry methods give meaningful results.
 */
using UnityEngine;

public class DlgJoystick : DlgPanel
{
	public static event JoystickMoveStartHandler On_JoystickMoveStart;

	public static event JoystickMoveHandler On_JoystickMove;

	public static event JoystickMoveEndHandler On_JoystickMoveEnd;

	public static event JoystickTapHandler On_JoystickTap;

	public static event JoystickDoubleTapHandler On_JoystickDoubleTap;

	public int JoystickFingerIndex
	{
		get
		{
			return this.mJoystickFingerIndex;
		}
		set
		{
			this.mJoystickFingerIndex = value;
		}
	}

	public void SetEnable(bool isEnable)
	{
		this.mIsEnable = isEnable;
	}

	/// <summary>
	/// Every touch handler except On_TouchUp checks this, so a release still resets the joystick
	/// while it is disabled or hidden.
	/// </summary>
	public override bool IsEnable()
	{
		return this.mIsEnable && this.IsShow();
	}

	/// <summary>
	/// The config setting is applied before caching. Setting mIsStrated here means ResetJoystick
	/// does nothing until CacheValue has recorded an initial center position.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		UEConfig config = UEGlobal.GetConfig();
		if (config != null)
		{
			this.SetDynamicJoystic(config.GameSet.joyStickFollow);
		}
		this.mIsStrated = true;
		this.mIsEnable = true;
		this.CacheValue();
	}

	/// <summary>
	/// Runs only when all the listed transforms are assigned; otherwise the cached radii and bounds
	/// keep their previous or zero values.
	/// </summary>
	private void CacheValue()
	{
		if (this._center != null && this._button != null && this._maxEdge != null && this._border != null && this._beginMove != null && this.TouchMoveMaxPoint != null && this.TouchMoveMinPoint != null)
		{
			this.mMinPointScreen = this.GetWorldPos(Vector2.zero);
			this.mMaxPointScreen = this.GetWorldPos(new Vector2((float)Screen.width, (float)Screen.height));
			// The clamp box shrinks by the center-to-edge distance on every side, so the whole
			// joystick stays on screen. For example, with world screen bounds of x -4..4 and num
			// 1, the center x is limited to -3..3. The TouchMove points can then only narrow that
			// box, never widen it.
			float num = Vector3.Distance(this._center.position, this._maxEdge.position);
			this.mMinPoint = this.mMinPointScreen + new Vector3(num, num, 0f);
			this.mMaxPoint = this.mMaxPointScreen - new Vector3(num, num, 0f);
			if (this.TouchMoveMinPoint.position.x > this.mMinPoint.x)
			{
				this.mMinPoint.x = this.TouchMoveMinPoint.position.x;
			}
			if (this.TouchMoveMinPoint.position.y > this.mMinPoint.y)
			{
				this.mMinPoint.y = this.TouchMoveMinPoint.position.y;
			}
			if (this.TouchMoveMaxPoint.position.x < this.mMaxPoint.x)
			{
				this.mMaxPoint.x = this.TouchMoveMaxPoint.position.x;
			}
			if (this.TouchMoveMaxPoint.position.y < this.mMaxPoint.y)
			{
				this.mMaxPoint.y = this.TouchMoveMaxPoint.position.y;
			}
			// The squared radius and squared begin-move distance let the later comparisons use
			// sqrMagnitude without a square root.
			this.mR = Vector3.Distance(this._center.position, this._border.position);
			this.mSqrR = this.mR * this.mR;
			this.mSqrBeginMoveDist = this.GetSqrDistance(this._center.position, this._beginMove.position);
			// ResetJoystick returns the center to this cached position.
			this.mJoystickInitPos = this._center.position;
			this.mDynamicStartMaxPos = this._dynamicTouchArea.transform.position;
			if (this._hideBackgroundOnTouchEnd)
			{
				this.ShowBackground(false, true);
			}
		}
	}

	public void SetDynamicJoystic(bool isDynamic)
	{
		this.mIsDynamicJoystick = isDynamic;
	}

	public bool IsDynamicJoystic()
	{
		return this.mIsDynamicJoystick;
	}

	public void UpdateJoystickAxis(Vector2 touchOrMousePos)
	{
		if (this._center != null && this._button != null)
		{
			Vector3 worldPos = this.GetWorldPos(touchOrMousePos);
			Vector3 vector = worldPos - this._center.position;
			float sqrMagnitude = vector.sqrMagnitude;
			if (sqrMagnitude > this.mSqrR && this.mIsDynamicJoystick)
			{
				Vector3 vector2 = worldPos - this._button.position;
				this.SetCenterPos(this._center.position + vector2);
				vector = worldPos - this._center.position;
			}
			// Keeps the direction and caps the length at mR. With R 1, an offset of (0,2) becomes
			// (0,1), and a zero offset stays zero.
			this.mJoystickRealDir = vector.normalized * Mathf.Min(vector.magnitude, this.mR);
			this.UpdateJoystickUI();
		}
	}

	/// <summary>
	/// Clamps x and y independently, and z passes through. If the min exceeds the max, the later
	/// Min call makes the max bound win.
	/// </summary>
	public Vector3 RestrictCenterInScreen(Vector3 pos)
	{
		Vector3 result = pos;
		result.x = Mathf.Max(result.x, this.mMinPoint.x);
		result.x = Mathf.Min(result.x, this.mMaxPoint.x);
		result.y = Mathf.Max(result.y, this.mMinPoint.y);
		result.y = Mathf.Min(result.y, this.mMaxPoint.y);
		return result;
	}

	private void SetCenterPos(Vector3 pos)
	{
		if (this._center != null)
		{
			this._center.position = this.RestrictCenterInScreen(pos);
		}
	}

	/// <summary>
	/// The test is against the current center, or against the initial position when useInitPos is
	/// set. A distance exactly equal to the threshold counts as moving.
	/// </summary>
	public bool CanMove(Vector2 touchOrMousePos, bool useInitPos = false)
	{
		if (this._center == null)
		{
			return false;
		}
		Vector3 worldPos = this.GetWorldPos(touchOrMousePos);
		Vector3 vector = worldPos - ((!useInitPos) ? this._center.position : this.mJoystickInitPos);
		float sqrMagnitude = vector.sqrMagnitude;
		return sqrMagnitude >= this.mSqrBeginMoveDist;
	}

	/// <summary>
	/// The axis is cleared before the event is created, so MoveEnd subscribers receive a zero axis.
	/// Finger ownership is released both here and in EasyTouchInput.
	/// </summary>
	public void ResetJoystick()
	{
		if (!this.mIsStrated)
		{
			return;
		}
		this.mJoystickRealDir = Vector2.zero;
		this.SetCenterPos(this.mJoystickInitPos);
		this.UpdateJoystickUI();
		this.mJoystickFingerIndex = -1;
		EasyTouchInput.JoystickFingerIndex = -1;
		this.CreateEvent(DlgJoystick.MessageName.On_JoystickMoveEnd);
	}

	/// <summary>
	/// The button is drawn at center plus axis, so its travel matches the axis length capped in
	/// UpdateJoystickAxis.
	/// </summary>
	private void UpdateJoystickUI()
	{
		if (this._button != null && this._center != null)
		{
			this._button.position = this._center.position + (Vector3)this.mJoystickRealDir;
		}
	}

	/// <summary>
	/// These subscriptions are paired with OnDisable, which also resets the joystick so a held
	/// finger cannot leave it stuck off center.
	/// </summary>
	protected override void OnEnable()
	{
		EasyTouch.On_JoystickTouchStart += this.On_TouchStart;
		EasyTouch.On_JoystickTouchUp += this.On_TouchUp;
		EasyTouch.On_JoystickTouchDown += this.On_TouchDown;
		EasyTouch.On_JoystickSimpleTap += this.On_SimpleTap;
		EasyTouch.On_JoystickDoubleTap += this.On_DoubleTap;
	}

	protected override void OnDisable()
	{
		EasyTouch.On_JoystickTouchStart -= this.On_TouchStart;
		EasyTouch.On_JoystickTouchUp -= this.On_TouchUp;
		EasyTouch.On_JoystickTouchDown -= this.On_TouchDown;
		EasyTouch.On_JoystickSimpleTap -= this.On_SimpleTap;
		EasyTouch.On_JoystickDoubleTap -= this.On_DoubleTap;
		this.ResetJoystick();
	}

	/// <summary>
	/// A finger is claimed only when none owns the joystick, so any other finger is ignored until
	/// the owner lifts.
	/// </summary>
	private void On_TouchStart(Gesture gesture)
	{
		if (!this.IsEnable())
		{
			return;
		}
		if (this.mJoystickFingerIndex < 0)
		{
			if (this.mIsDynamicJoystick)
			{
				if (this.IsTouchOnDynamicJoystickArea(gesture.position))
				{
					this.mJoystickFingerIndex = gesture.fingerIndex;
					// CanMove is evaluated against the old center before the center jumps under
					// the finger. After the jump, the axis update sees an offset near zero unless
					// screen clamping held the center back.
					if (this.CanMove(gesture.position, false))
					{
						this.CreateEvent(DlgJoystick.MessageName.On_JoystickMoveStart);
					}
					this.SetCenterPos(this.GetWorldPos(gesture.position));
					this.UpdateJoystickAxis(gesture.position);
					if (this._hideBackgroundOnTouchEnd)
					{
						this.ShowBackground(true, true);
					}
				}
			}
			else if (this.IsTouchOnJoystickArea(gesture.position))
			{
				this.mJoystickFingerIndex = gesture.fingerIndex;
				if (this.CanMove(gesture.position, false))
				{
					this.CreateEvent(DlgJoystick.MessageName.On_JoystickMoveStart);
				}
				this.UpdateJoystickAxis(gesture.position);
				if (this._hideBackgroundOnTouchEnd)
				{
					this.ShowBackground(true, true);
				}
			}
		}
	}

	/// <summary>
	/// Tap fires only if the finger is still within the begin-move distance of the initial center
	/// position.
	/// </summary>
	private void On_SimpleTap(Gesture gesture)
	{
		if (!this.IsEnable())
		{
			return;
		}
		if (gesture.fingerIndex == this.mJoystickFingerIndex)
		{
			if (!this.CanMove(gesture.position, true))
			{
				this.CreateEvent(DlgJoystick.MessageName.On_JoystickTap);
			}
			this.UpdateJoystickAxis(gesture.position);
		}
	}

	private void On_DoubleTap(Gesture gesture)
	{
		if (!this.IsEnable())
		{
			return;
		}
	}

	/// <summary>
	/// Publishes the owning finger to EasyTouchInput, then raises Move only once the finger is past
	/// the begin-move threshold.
	/// </summary>
	private void On_TouchDown(Gesture gesture)
	{
		if (!this.IsEnable())
		{
			return;
		}
		if (gesture.fingerIndex == this.mJoystickFingerIndex)
		{
			EasyTouchInput.JoystickFingerIndex = this.mJoystickFingerIndex;
			this.UpdateJoystickAxis(gesture.position);
			if (this.CanMove(gesture.position, false))
			{
				this.CreateEvent(DlgJoystick.MessageName.On_JoystickMove);
			}
		}
	}

	private void On_TouchUp(Gesture gesture)
	{
		if (gesture.fingerIndex == this.mJoystickFingerIndex)
		{
			this.ResetJoystick();
		}
	}

	/// <summary>
	/// Every event carries the object name, the current axis and this joystick, and is raised only
	/// when it has subscribers.
	/// </summary>
	private void CreateEvent(DlgJoystick.MessageName message)
	{
		DlgJoystickParam dlgJoystickParam = new DlgJoystickParam();
		dlgJoystickParam.joystickName = base.gameObject.name;
		dlgJoystickParam.joystickAxis = this.mJoystickRealDir;
		dlgJoystickParam.joystick = this;
		switch (message)
		{
		case DlgJoystick.MessageName.On_JoystickMoveStart:
			if (DlgJoystick.On_JoystickMoveStart != null)
			{
				DlgJoystick.On_JoystickMoveStart(dlgJoystickParam);
			}
			break;
		case DlgJoystick.MessageName.On_JoystickMove:
			if (DlgJoystick.On_JoystickMove != null)
			{
				DlgJoystick.On_JoystickMove(dlgJoystickParam);
			}
			break;
		case DlgJoystick.MessageName.On_JoystickMoveEnd:
			if (DlgJoystick.On_JoystickMoveEnd != null)
			{
				DlgJoystick.On_JoystickMoveEnd(dlgJoystickParam);
				// The immediate background hide happens only when MoveEnd has subscribers.
				if (this._hideBackgroundOnTouchEnd)
				{
					this.ShowBackground(false, false);
				}
			}
			break;
		case DlgJoystick.MessageName.On_JoystickTap:
			if (DlgJoystick.On_JoystickTap != null)
			{
				DlgJoystick.On_JoystickTap(dlgJoystickParam);
			}
			break;
		case DlgJoystick.MessageName.On_JoystickDoubleTap:
			if (DlgJoystick.On_JoystickDoubleTap != null)
			{
				DlgJoystick.On_JoystickDoubleTap(dlgJoystickParam);
			}
			break;
		}
	}

	/// <summary>
	/// Returns zero when there is no 2D camera. The Vector2 converts to a Vector3 with a z of zero.
	/// </summary>
	private Vector3 GetWorldPos(Vector2 touchOrMousePos)
	{
		if (DlgRoot.Instance.Camera2D == null)
		{
			return Vector3.zero;
		}
		return DlgRoot.Instance.Camera2D.ScreenToWorldPoint(touchOrMousePos);
	}

	private bool IsTouchOnJoystickArea(Vector2 touchOrMousePos)
	{
		if (this._center == null)
		{
			return false;
		}
		Vector3 worldPos = this.GetWorldPos(touchOrMousePos);
		return this.GetSqrDistance(worldPos, this._center.position) <= this.mSqrR;
	}

	private float GetSqrDistance(Vector3 a, Vector3 b)
	{
		Vector3 vector = a - b;
		return vector.sqrMagnitude;
	}

	/// <summary>
	/// Both comparisons are strict: a touch must lie left of and below the _dynamicTouchArea
	/// position cached in CacheValue.
	/// </summary>
	private bool IsTouchOnDynamicJoystickArea(Vector2 touchOrMousePos)
	{
		Vector3 worldPos = this.GetWorldPos(touchOrMousePos);
		return worldPos.x < this.mDynamicStartMaxPos.x && worldPos.y < this.mDynamicStartMaxPos.y;
	}

	/// <summary>
	/// Without animation, any running alpha tween is disabled and the alpha is set directly. With
	/// animation, the fade eases out from the current alpha to the target over _hideTime seconds.
	/// </summary>
	private void ShowBackground(bool isShow, bool withAnim = true)
	{
		if (!withAnim)
		{
			TweenAlpha orAddComponent = UEMonoTools.GetOrAddComponent<TweenAlpha>(this._bg.gameObject);
			orAddComponent.enabled = false;
			this._bg.alpha = ((!isShow) ? this._hideAlpha : this._showAlpha);
		}
		else
		{
			TweenAlpha orAddComponent2 = UEMonoTools.GetOrAddComponent<TweenAlpha>(this._bg.gameObject);
			orAddComponent2.method = UITweener.Method.EaseOut;
			orAddComponent2.from = this._bg.alpha;
			orAddComponent2.to = ((!isShow) ? this._hideAlpha : this._showAlpha);
			orAddComponent2.duration = this._hideTime;
			orAddComponent2.ResetToBeginning();
			orAddComponent2.PlayForward();
		}
	}

	/// <summary>
	/// The bounds and radii depend on transform positions, so they are recomputed after each anchor
	/// update.
	/// </summary>
	protected override void OnEachAnchorUpdated()
	{
		base.OnEachAnchorUpdated();
		this.CacheValue();
	}

	/// <summary>
	/// A value of -1 means no finger owns the joystick.
	/// </summary>
	private int mJoystickFingerIndex = -1;

	/// <summary>
	/// Start replaces this default with the configured joyStickFollow value when a config exists.
	/// </summary>
	private bool mIsDynamicJoystick = true;

	public float _hideAlpha;

	public UISprite _bg;

	public Transform _center;

	public Transform _button;

	public Transform _border;

	public Transform _beginMove;

	public Transform _dynamicTouchArea;

	public Transform _maxEdge;

	/// <summary>
	/// These bounds can only tighten the screen clamp box computed in CacheValue.
	/// </summary>
	public Transform TouchMoveMaxPoint;

	public Transform TouchMoveMinPoint;

	private float mR;

	private float mSqrR;

	private float mSqrBeginMoveDist;

	private Vector3 mJoystickInitPos;

	private Vector3 mDynamicStartMaxPos;

	private Vector3 mMinPointScreen;

	private Vector3 mMaxPointScreen;

	private Vector3 mMinPoint;

	private Vector3 mMaxPoint;

	/// <summary>
	/// The world-space offset of the button from the center, capped at mR.
	/// </summary>
	private Vector2 mJoystickRealDir;

	private bool mIsStrated;

	private bool mIsEnable;

	public bool _hideBackgroundOnTouchEnd = true;

	public float _showAlpha = 0.2f;

	public float _hideTime = 1f;

	public bool showDebugLine;

	private enum MessageName
	{
		On_JoystickMoveStart,
		On_JoystickMove,
		On_JoystickMoveEnd,
		On_JoystickTap,
		On_JoystickDoubleTap
	}

	public delegate void JoystickMoveStartHandler(DlgJoystickParam move);

	public delegate void JoystickMoveHandler(DlgJoystickParam move);

	public delegate void JoystickMoveEndHandler(DlgJoystickParam move);

	public delegate void JoystickTapHandler(DlgJoystickParam move);

	public delegate void JoystickDoubleTapHandler(DlgJoystickParam move);
}
