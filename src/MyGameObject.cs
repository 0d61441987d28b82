using UnityEngine;

/// <summary>
/// Base of the scene actors (enemies, props, obstacles, melee weapons and effects): fading out and
/// in through the alpha of the renderers' material colour, distance culling of the renderers and
/// positional sound. Subclasses call processFade once per physics step.
/// </summary>
public class MyGameObject : MonoBehaviour
{
	// Enemy.Status values under the names some enemies compare.
	public const int AI_ATTACK_MELEE = (int)AI_STATUS.ATTACK1;
	public const int AI_ATTACK_RANGE = (int)AI_STATUS.ATTACK2;
	public const int AI_ATTACK_SPECIAL = (int)AI_STATUS.SPECIAL_ATTACK;
	public const int AI_BACK = (int)AI_STATUS.BACK_HOME;
	/// <summary>
	/// A halted spider, and Commander lying down and running in; nothing in the enemy AI enters
	/// these.
	/// </summary>
	public const int AI_STOP = 17;
	public const int AI_LIE = 18;
	public const int AI_RUN_IN = 19;

	public const int STATUS_BLOW = Actor.STATUS_BLOW;
	public const int STATUS_DYING = Actor.STATUS_DYING;
	/// <summary>
	/// The StatusRes id a sealing attack adds to the player (STATUS_SSTUN).
	/// </summary>
	public const int STATUS_TYPE_SEAL = 40;

	/// <summary>
	/// True while fading out; a faded-out object has isfadeOuted set until it fades in again.
	/// </summary>
	public bool myFadeFlag;
	public bool isfadeIn;
	public bool isfadeOuted;
	/// <summary>
	/// Time left of the running fade, in seconds.
	/// </summary>
	public float myFadeDuration;
	public Renderer[] myRenderer;

	private bool myIsCheckRender = true;

	/// <summary>
	/// Collects the renderers of this object and its children, unless a subclass set them.
	/// </summary>
	public virtual void init()
	{
		if (myRenderer == null)
		{
			myRenderer = GetComponentsInChildren<Renderer>();
		}
	}

	public void startFade()
	{
		// Repeated calls keep the running fade, and a faded-out object stays so.
		if (myFadeFlag || isfadeOuted)
			return;
		myFadeFlag = true;
		isfadeIn = false;
		myFadeDuration = GlobalRes.PROPS_FADE_DURATION;
		setShader(GlobalRes.getTransparentShader());
	}

	public void startFadeIn()
	{
		myFadeFlag = false;
		isfadeOuted = false;
		isfadeIn = true;
		myFadeDuration = GlobalRes.PROPS_FADE_DURATION;
		setShader(GlobalRes.getTransparentShader());
		setAlpha(0f);
	}

	public void processFade()
	{
		if (!myFadeFlag && !isfadeIn)
			return;

		myFadeDuration -= Time.deltaTime;
		float rate = Mathf.Max(myFadeDuration, 0f) / GlobalRes.PROPS_FADE_DURATION;

		if (isfadeIn)
		{
			setAlpha(1f - rate);
			if (myFadeDuration <= 0f)
			{
				isfadeIn = false;
				setShader(GlobalRes.getNormalShader());
			}
		}
		else
		{
			setAlpha(rate);
			if (myFadeDuration <= 0f)
			{
				myFadeFlag = false;
				isfadeOuted = true;
				fadeOutEvent();
			}
		}
	}

	/// <summary>
	/// Called once a fade-out has ended.
	/// </summary>
	protected virtual void fadeOutEvent()
	{
	}

	/// <summary>
	/// Shows or hides the renderers, unless render checks are off.
	/// </summary>
	public void setRender(bool flag)
	{
		if (!myIsCheckRender)
			return;
		setRenderEnabled(flag);
	}

	/// <summary>
	/// With checks off the object is always drawn and setRender is ignored.
	/// </summary>
	public void setEnableCheckRender(bool flag)
	{
		myIsCheckRender = flag;
		if (!flag)
			setRenderEnabled(true);
	}

	public void PlaySoundEffect(string soundName)
	{
		SoundManager.getInstance().PlaySoundEffect(soundName, transform.position);
	}

	private void setRenderEnabled(bool flag)
	{
		foreach (Renderer r in myRenderer)
		{
			r.enabled = flag;
		}
	}

	private void setShader(Shader shader)
	{
		foreach (Renderer r in myRenderer)
		{
			r.material.shader = shader;
		}
	}

	private void setAlpha(float alpha)
	{
		foreach (Renderer r in myRenderer)
		{
			Color c = r.material.color;
			c.a = alpha;
			r.material.color = c;
		}
	}
}
