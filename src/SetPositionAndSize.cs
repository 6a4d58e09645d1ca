/*
 * Small components that place or scale their GameObject based on screen size. The position helpers
 * map screen coordinates to a world position centred on the origin. The size helpers multiply
 * transform scale and particle or trail values by ratios read from Mng_Resolution once in Start,
 * and several of them remove themselves right afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPos : MonoBehaviour
{
	void Start()
	{
        // On a 1080×1920 screen this gives (-540, -960, 0).
        transform.position = new Vector3(-Screen.width*0.5f, -Screen.height*0.5f, 0f);
	}
}

public class SetPosition : MonoBehaviour
{
	public Vector2 AnchorPoint;
	public float Layer;

	void Start()
	{
		Vector3 pos = Vector3.zero;
		// Anchor (0,0) maps to (-w/2, -h/2) and (1,1) maps to (w/2, h/2); for example, anchor (1,
		// 0) on a 1080×1920 screen gives (540, -960).
		pos.x = (this.AnchorPoint.x - 0.5f) * Screen.width;
		pos.y = (this.AnchorPoint.y - 0.5f) * Screen.height;
		pos.z = this.Layer;

		transform.position = pos;

		// Removes only this component, so the position is set once and never updated afterwards.
		Destroy(this);
	}
}

public class SetPositionWithTransform : MonoBehaviour
{
	public Transform Tf_Target;
	public float ZPos;

	void Start()
	{
		
	}

	/// <summary>
	/// Follows Tf_Target every physics step while keeping a fixed z; Tf_Target must be assigned.
	/// </summary>
	void FixedUpdate()
	{
		Vector3 pos = this.Tf_Target.position;
		pos.z = ZPos;
		transform.position = pos;
	}
}

public class SetSize : MonoBehaviour
{
	void Start()
	{
		// A ScreenType of 0 or a non-positive rate leaves the scale unchanged.
		if (Mng_Resolution.ScreenType != 0 && Mng_Resolution.ScreenRate > 0)
		{
			transform.localScale *= Mng_Resolution.ScreenRate;
		}

		Destroy(this);
	}
}

public class SetSizeEarthCollider : MonoBehaviour
{
	void Start()
	{
		if (Mng_Resolution.ScreenType != 0 && Mng_Resolution.ScreenRate > 0)
        {
		    transform.localScale *= Mng_Resolution.ScreenRate;
        }
		
		Destroy(this);
	}
}

public class SetSizeShuriken : MonoBehaviour
{
	public SetSizeType setsizeType;
	public ParticleSystem[] particles;
	
	void Start()
	{
		if (this.particles != null)
		{
			float rate = 0;
			// Any other setsizeType leaves rate at 0, which zeroes the scale and particle values
			// below.
			switch (this.setsizeType)
			{
			case SetSizeType.Normal:
				rate = Mng_Resolution.ScreenRate;
				break;
			case SetSizeType.Width:
				rate = Mng_Resolution.ScreenRateWidth;
				break;
			case SetSizeType.Height:
				rate = Mng_Resolution.ScreenRateHeight;
				break;
			}

			transform.localScale *= rate;

			foreach (ParticleSystem ps in particles)
			{
				ps.startSize *= rate;
				ps.startSpeed *= rate;
				if (ps.constantForce != null)
				{
					ps.constantForce.force *= rate;
				}
			}
		}
	}
}

public class SetSizeTrail : MonoBehaviour
{
	public TrailRenderer[] trails;
	
	void Start()
	{
		if (this.trails != null)
		{
			foreach (TrailRenderer trail in trails)
			{
				trail.startWidth *= Mng_Resolution.ScreenRate;
				trail.endWidth *= Mng_Resolution.ScreenRate;
			}
		}
	}
}

public class SetSizeUIShuriken : MonoBehaviour
{
	public ParticleSystem[] particles;
	
	void Start()
	{
		if (this.particles != null)
		{
			transform.localScale *= Mng_Resolution.UIScreenRate;

			foreach (ParticleSystem ps in particles)
			{
				ps.startSize *= Mng_Resolution.UIScreenRate;
				ps.startSpeed *= Mng_Resolution.UIScreenRate;

				if (ps.particleEmitter != null)
				{
					ps.particleEmitter.localVelocity *= Mng_Resolution.UIScreenRate;
					ps.particleEmitter.worldVelocity *= Mng_Resolution.UIScreenRate;
				}
				if (ps.constantForce != null)
				{
					ps.constantForce.force *= Mng_Resolution.UIScreenRate;
				}
			}
		}
	}
}

public class SetSizeWeather : MonoBehaviour
{
	public ParticleSystem[] particles;
	
	void Start()
	{
		if (this.particles != null)
		{
			foreach (ParticleSystem ps in particles)
			{
				ps.startSize *= Mng_Resolution.ScreenRate;
				ps.startSpeed *= Mng_Resolution.ScreenRate;

				if (ps.particleEmitter != null)
				{
					ps.particleEmitter.localVelocity *= Mng_Resolution.ScreenRate;
					ps.particleEmitter.worldVelocity *= Mng_Resolution.ScreenRate;
				}
				// Speed and lifetime both grow by ScreenRate, so travel distance grows by its
				// square: a rate of 2 gives four times the distance.
				ps.startLifetime *= Mng_Resolution.ScreenRate;
				if (ps.constantForce != null)
				{
					ps.constantForce.force *= Mng_Resolution.ScreenRate;
				}
			}	
		}
	}
}
