/*
 * Concrete UITweener components that each map a 0-to-1 factor onto one property between a from
 * value and a to value: the colour of a light or material, local position, local rotation, local
 * scale, or a whole transform between two others. The base class calls OnUpdate with the current
 * factor. Each static Begin starts a tween on a game object through UITweener.Begin and, except in
 * TweenTransform, takes the property's current value as from, so the motion starts where the
 * object already is.
 */
using UnityEngine;

[AddComponentMenu("UI/Tween/Color")]
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	private Transform mTrans;
	Material mMat;
	Light mLight;

	/// <summary>
	/// Reads the light first, then the material, and gives black when the object has neither;
	/// writes go to both when both exist.
	/// </summary>
	public Color color
	{
		get
		{
			if (mLight != null) return mLight.color;
			if (mMat != null) return mMat.color;
			return Color.black;
		}
		set
		{
			if (mMat != null) mMat.color = value;
			
			if (mLight != null)
			{
				mLight.color = value;
				// A light whose channels sum to 0.01 or less is switched off, so fading to black
				// also disables it, and fading back up enables it again.
				mLight.enabled = (value.r + value.g + value.b) > 0.01f;
			}
		}
	}

	void Awake ()
	{
		Renderer ren = GetComponent<Renderer>();
		// Renderer.material gives this renderer its own material instance, so the tint does not
		// spread to other objects that share the material.
		if (ren != null) mMat = ren.material;
		mLight = GetComponent<Light>();
	}

	protected override void OnUpdate (float factor)
	{
		// Linear blend: at factor 0.25 the result is 75% of from plus 25% of to.
		color = from * (1f - factor) + to * factor;
	}

	static public TweenColor Begin (GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
	    return comp;
	}
}

[AddComponentMenu("UI/Tween/Position")]
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	private Transform mTrans;
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public Vector3 position { 
        get { return cachedTransform.localPosition; }
        set { cachedTransform.localPosition = value; }
    }

    protected override void OnUpdate (float factor)
	{
		cachedTransform.localPosition = from * (1f - factor) + to * factor;
	}

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
	    return comp;
	}
}

[AddComponentMenu("UI/Tween/Rotation")]
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	private Transform mTrans;
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public Quaternion rotation { 
        get { return cachedTransform.localRotation; }
        set { cachedTransform.localRotation = value; }
    }

    protected override void OnUpdate (float factor)
	{
		// Slerp takes the shortest arc between the two orientations, so from (0,0,0) to (0,360,0)
		// gives identical quaternions and no visible turn.
		cachedTransform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}

	static public TweenRotation Begin (GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		// The current rotation is stored as Euler angles because from and to are kept in that
		// form.
		comp.from = comp.rotation.eulerAngles;
		comp.to = rot.eulerAngles;
	    return comp;
	}
}

[AddComponentMenu("UI/Tween/Scale")]
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public bool updateTable = false;

	private Transform mTrans;
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public Vector3 scale { 
        get { return cachedTransform.localScale; }
        set { cachedTransform.localScale = value; }
    }

    protected override void OnUpdate (float factor)
	{
		cachedTransform.localScale = from * (1f - factor) + to * factor;
	}

	static public TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
	    return comp;
	}
}

[AddComponentMenu("UI/Tween/Transform")]
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	private Transform mTrans;

	protected override void OnUpdate (float factor)
	{
		// Nothing moves until both endpoints are set; position and rotation use world space, while
		// scale uses local scale.
		if (from != null && to != null)
		{
			if(mTrans == null) mTrans = transform;

            mTrans.position = from.position * (1f - factor) + to.position * factor;
			mTrans.localScale = from.localScale * (1f - factor) + to.localScale * factor;
			mTrans.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
		}
	}

	static public TweenTransform Begin (GameObject go, float duration, Transform from, Transform to)
	{
		TweenTransform comp = UITweener.Begin<TweenTransform>(go, duration);
		comp.from = from;
		comp.to = to;
	    return comp;
	}
}
