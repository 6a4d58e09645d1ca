/*
 * Scales a trail-and-particle visual by a single rate. Init caches the particle start size and
 * speed and the trail widths, all multiplied by the screen rate, and SetSize multiplies those
 * cached values by the rate, so Init must run first or they are zero. The rate also becomes the
 * alpha of every colour.
 */
using UnityEngine;

public class Carrier : MonoBehaviour
{
	public PackedSprite PS_BG;
	public PackedSprite PS;
	public SpriteText Lbl;

	public ParticleSystem particles;
	public TrailRenderer trail;

	float OriginSize;
	float OriginSpeed;
	float OriginTrailSizeStartWidth;
	float OriginTrailSizeEndWidth;

	public void Init()
	{
		OriginSize = particles.startSize * Mng_Resolution.ScreenRate;
		OriginSpeed = particles.startSpeed * Mng_Resolution.ScreenRate;
		OriginTrailSizeStartWidth = trail.startWidth * Mng_Resolution.ScreenRate;
		OriginTrailSizeEndWidth = trail.endWidth * Mng_Resolution.ScreenRate;
	}

	public void SetSize( float SizeRate)
	{
		// The transform scale uses the same rate times the screen rate, matching the cached
		// particle and trail values.
		transform.localScale = Vector3.one * SizeRate * Mng_Resolution.ScreenRate;
		
		particles.startSize = OriginSize * SizeRate;
		particles.startSpeed = OriginSpeed * SizeRate;
		// SizeRate doubles as alpha, so a rate of 0.5 gives half size and half opacity.
		particles.startColor = new Color (255, 255, 255, SizeRate);

		trail.startWidth = OriginTrailSizeStartWidth * SizeRate;
		trail.endWidth = OriginTrailSizeEndWidth * SizeRate;
		
		PS_BG.SetColor (new Color (255, 255, 255, SizeRate));
		if( PS != null)
			PS.SetColor(new Color (255, 255, 255, SizeRate));

		if( Lbl != null)
			Lbl.SetColor(new Color (255, 255, 255, SizeRate));
	}

}
